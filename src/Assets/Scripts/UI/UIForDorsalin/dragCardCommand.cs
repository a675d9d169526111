/*
 * Turns a UI card into a drag source: dragging spawns a world object that follows the mouse, and
 * release decides whether the card was used. The constructor puts drag triggers on the card and
 * pointer enter/exit triggers on the scroll view. BeginDrag clones the prefab and copies runic,
 * equipment or rune data onto it, Drag moves it, and EndDrag consumes the card unless a viewport
 * coroutine has already taken the object back. The handlers share the usedItem flag and the
 * coroutine handle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragCardCommand
{
    /// <summary>
    /// instance is the card the drag starts from; dragGame is the live clone of game, destroyed
    /// when it is dropped back over the scroll view.
    /// </summary>
    public GameObject instance;
    public GameObject dragGame;
    private GameObject game;
    public GameObject scrollView;
    public float z;
    private int index;
    /// <summary>
    /// True means releasing the drag consumes the card and gives the object to the player; the
    /// viewport handlers set it false while the pointer is over the scroll view.
    /// </summary>
    private bool usedItem = true;
    private System.Action dragEnd;
    private Coroutine coroutine;

    /// <summary>
    /// 
    /// 也可以用来 使一般场景中的游戏物体实现拖动.
    /// 
    /// 可以给物体实现 OnDrag, OnEndDrag 等接口. 但是那样不能实现 切出窗口之后的 取消操作.
    /// </summary>
    /// <param name="image">需拖动的游戏物体</param>
    /// <param name="_game">生成的游戏游戏物体</param>
    /// <param name="_index">索引</param>
    /// <param name="_dragEnd">拖动结束除了回收, 还要给出调用函数</param>
    /// <param name="addListener">给图片绑定监听</param>
    public DragCardCommand(GameObject image, GameObject _game, GameObject scrollview, int _index, System.Action _dragEnd, bool addListener = true, bool canBack = false)
    {
        instance = image;
        game = _game;
        scrollView = scrollview;
        // Card listeners are optional, but one of the two viewport trigger sets is always added;
        // the canBack set also reacts to ordinary drags, not only to forced ones.
        if (addListener)
        {
            AddListener();
        }
        z = 0.3f;
        dragEnd = _dragEnd;
        if (canBack)
        {
            AddCanBackEvent(scrollView.transform);
        }
        else
        {
            AddOneTimeEvent(scrollView.transform);
        }
    }

    private void AddListener()
    {
        EventTrigger trigger = instance.gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry downEntry = new EventTrigger.Entry();
        downEntry.eventID = EventTriggerType.BeginDrag;
        downEntry.callback.AddListener((v) =>
        {
            Image image = instance.GetComponent<Image>();
            // The card stops catching raycasts and fades to half alpha while its clone is out;
            // OnMouse restores both when the clone comes back.
            image.raycastTarget = false;
            image.color = new Color(1f, 1f, 1f, 0.5f);
            foreach (var item in instance.GetComponentsInChildren<Image>())
            {
                item.color = new Color(1f, 1f, 1f, 0.5f);
            }
            dragGame = GameObject.Instantiate<GameObject>(game);
            // The clone starts in a forced drag outside the shop or library; the viewport handlers
            // use forceDragging to tell this drag apart from others.
            dragGame.GetComponent<placeableObject>().inShopOrLibrary = false;
            dragGame.GetComponent<placeableObject>().forceDragging = true;

            dragGame.name = game.name;
            ObjFollowMouse(dragGame);
            // The card's data goes to whichever of runic, equipment or rune the prefab carries;
            // components it lacks are skipped.
            runic _runic = dragGame.GetComponent<runic>();
            if (_runic != null)
            {
                _runic.runicID = instance.GetComponent<cardManager>().runicItemInfo.runicID;
                _runic.star = instance.GetComponent<cardManager>().stars;
            }
            abstractEquipment _equip = dragGame.GetComponent<abstractEquipment>();
            if (_equip != null)
            {
                _equip.applyEquipmentData(instance.GetComponent<equipmentItem>().itemInfo);
            }
            rune _rune = dragGame.GetComponent<rune>();
            if (_rune != null)
            {
                _rune.runedata = instance.GetComponent<runeItem>().runeData;
            }
            usedItem = true;
        });

        EventTrigger.Entry followEntry = new EventTrigger.Entry();
        followEntry.eventID = EventTriggerType.Drag;
        followEntry.callback.AddListener((v) =>
        {
            ObjFollowMouse(dragGame);
        });

        EventTrigger.Entry upEntry = new EventTrigger.Entry();
        upEntry.eventID = EventTriggerType.EndDrag;
        upEntry.callback.AddListener((v) =>
        {
            // dragEnd runs in every case; the card is marked used and the object handed to the
            // player only when usedItem is still true.
            if (dragEnd != null)
                dragEnd.Invoke();
            if (usedItem)
            {
                instance.GetComponent<cardManager>().doneUsed();
                dragGame.GetComponent<placeableObject>().acquiredByPlayer();
            }
        });

        trigger.triggers.Add(downEntry);
        trigger.triggers.Add(followEntry);
        trigger.triggers.Add(upEntry);
    }

    /// <summary>
    /// 让物体跟随鼠标位置
    /// </summary>
    /// <param name="gameObject">需要实现跟随的物体</param>
    private void ObjFollowMouse(GameObject gameObject)
    {
        if (gameObject != null)
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, 21.7f));
    }

    /// <summary>
    /// 添加指针进入/离开事件, 拖动中的物体回到 viewport 区域并结束拖动后会被回收
    /// </summary>
    /// <param name="viewport"></param>
    public void AddCanBackEvent(Transform viewport)
    {
        // 往 viewport 中添加 EventTrigger 组件
        EventTrigger trigger = viewport.gameObject.AddComponent<EventTrigger>();
        // EventTrigger.Entry 类表示各个事件的类型
        EventTrigger.Entry enterEntry = new EventTrigger.Entry();
        enterEntry.eventID = EventTriggerType.PointerEnter;
        enterEntry.callback.RemoveAllListeners();
        enterEntry.callback.AddListener((v) =>
        {
            if (dragGame != null)
            {
                var placeable = dragGame.GetComponent<placeableObject>();
                // forceDragging is passed as OnMouse's returning flag, so a fresh clone from the
                // card is not added to the panel as a rune, while an object dragged normally is.
                if (placeable.isdragging || placeable.forceDragging)
                {
                    usedItem = false;
                    coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index, placeable.forceDragging));
                }
            }
        });

        EventTrigger.Entry exitEntry = new EventTrigger.Entry();
        exitEntry.eventID = EventTriggerType.PointerExit;
        exitEntry.callback.RemoveAllListeners();
        exitEntry.callback.AddListener((v) =>
        {
            // Leaving the viewport restores consuming on release and stops the polling coroutine.
            usedItem = true;
            if (coroutine != null)
            {
                IEnumeratorManager.instance.StopCoroutine(coroutine);
            }
        });

        // 绑定监听
        trigger.triggers.Add(enterEntry);
        trigger.triggers.Add(exitEntry);
    }

    /// <summary>
    /// 指针停留在 viewport 中时, 拖动结束后回收拖动物体
    /// </summary>
    /// <param name="returning">是否为放回的物体 (放回时不再把 rune 加回面板)</param>
    private IEnumerator OnMouse(int index, bool returning = false)
    {
        var placeable = dragGame.GetComponent<placeableObject>();
        // Polls every frame while the pointer is over the viewport; nothing happens until
        // forceDragging is false and the scroll view is visible.
        while (true)
        {
            if (!placeable.forceDragging && scrollView.gameObject.activeInHierarchy)
            {
                usedItem = false;
                // Once that holds, the card is restored, a rune is handed to the itemPanel unless
                // returning is set, the clone is destroyed, and the coroutine stops itself through
                // the stored handle.
                if (instance != null){
                    foreach (var item in instance.GetComponentsInChildren<Image>())
                    {
                        item.color = new Color(1f, 1f, 1f, 1f);
                    }
                    instance.GetComponent<Image>().raycastTarget = true;
                }

                if (dragGame != null)
                {
                    rune _rune = dragGame.GetComponent<rune>();
                    if (_rune != null && !returning)
                    {
                        scrollView.GetComponentInParent<itemPanel>().getItem(_rune.runedata, true, false);
                    }
                    GameObject.Destroy(dragGame.gameObject);
                }
                if (coroutine != null)
                {
                    IEnumeratorManager.instance.StopCoroutine(coroutine);
                }
            }
            yield return 0;
        }
    }

    /// <summary>
    /// 添加指针进入/离开事件, 仅对强制拖动中的物体生效, 回到 viewport 区域后回收拖动物体
    /// </summary>
    /// <param name="viewport"></param>
    public void AddOneTimeEvent(Transform viewport)
    {
        // 往 viewport 中添加 EventTrigger 组件
        EventTrigger trigger = viewport.gameObject.AddComponent<EventTrigger>();
        // EventTrigger.Entry 类表示各个事件的类型
        EventTrigger.Entry enterEntry = new EventTrigger.Entry();
        enterEntry.eventID = EventTriggerType.PointerEnter;
        enterEntry.callback.RemoveAllListeners();
        enterEntry.callback.AddListener((v) =>
        {
            // Only forced drags count here, and OnMouse always gets returning false, so a rune
            // clone dropped back here is added to the panel.
            if (dragGame != null && dragGame.GetComponent<placeableObject>().forceDragging)
            {
                usedItem = false;
                coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index, false));
            }
        });

        EventTrigger.Entry exitEntry = new EventTrigger.Entry();
        exitEntry.eventID = EventTriggerType.PointerExit;
        exitEntry.callback.RemoveAllListeners();
        exitEntry.callback.AddListener((v) =>
        {
            usedItem = true;
            if (coroutine != null)
            {
                IEnumeratorManager.instance.StopCoroutine(coroutine);
            }
        });
        // 绑定监听
        trigger.triggers.Add(enterEntry);
        trigger.triggers.Add(exitEntry);
    }

}
