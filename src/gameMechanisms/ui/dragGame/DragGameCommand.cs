/*
 * Lets a UI item image be dragged out into the world. On drag begin it dims the image,
 * instantiates a copy of the given prefab that follows the mouse, and hands the copy the item's
 * runic ID, equipment data or rune data. On drag end, if the pointer is not over the scroll view
 * and the spawned object reports a successful drag-out, the image is destroyed and the object is
 * acquired by the player. Pointer enter and exit on the scroll view clear and restore usedItem and
 * start or stop OnMouse through IEnumeratorManager, which puts the item back once forced dragging
 * ends. IEnumeratorManager.instance must be set before the pointer enters the scroll view.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragGameCommand
{
    public GameObject instance;
    public GameObject dragGame;
    private GameObject game;
    public GameObject scrollView;
    public float z = 0.3f;
    private int index;
    private System.Action dragEnd;
    /// <summary>
    /// False while the pointer is over the scroll view; drag end consumes the item only when this
    /// is true.
    /// </summary>
    private bool usedItem = true;
    private Coroutine coroutine;


    public DragGameCommand( GameObject image, GameObject _game,int _index, System.Action _dragEnd, bool addListener = true,bool canBack = false)
    {
        this.instance = image;
        this.game = _game;
        // Expects the image three levels below the scroll view, as in Scroll
        // View/Viewport/Content/item.
        scrollView = image.transform.parent.parent.parent.gameObject;
        if (addListener)
        {
            AddListener();
        }

        this.z = 0.3f;
        this.dragEnd = _dragEnd;
        if (canBack)
        {
            // Every command adds another EventTrigger to the shared scroll view, each bound to its
            // own dragged object.
            AddCanBackEvent(scrollView.transform);
        }
        else
        {
            AddOneTimeEvent(scrollView.transform);
        }
    }

    private void AddListener()
    {
        var eventTrigger = instance.gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry dragBegin = new EventTrigger.Entry
        {
            eventID = EventTriggerType.BeginDrag
        };
        dragBegin.callback.AddListener((v) =>
        {
            Image image = instance.GetComponent<Image>();
            // Turning raycasts off lets pointer events reach whatever lies under the dimmed image
            // during the drag.
            image.raycastTarget = false;
            image.color = new Color(1, 1, 1, 0.5f);


            dragGame = GameObject.Instantiate(game);
            dragGame.GetComponent<placeableObject>().inShopOrLibrary = false;
            dragGame.GetComponent<placeableObject>().forceDragging = true;
            dragGame.name = game.name;

            ObjFollowMouse(dragGame);


            runic r = dragGame.GetComponent<runic>();
            if (r != null)
            {
                // Each branch reads a matching component on the image; for example, a runic prefab
                // needs a runicItem on it.
                r.runicID = instance.GetComponent<runicItem>().itemInfo.runicID;
            }

            abstractEquipment ae = dragGame.GetComponent<abstractEquipment>();
            if (ae != null)
            {
                ae.applyEquipmentData(instance.GetComponent<equipmentItem>().itemInfo);
            }

            rune ru = dragGame.GetComponent<rune>();
            if (ru != null)
            {
                ru.runedata = instance.GetComponent<runeItem>().runeData;
            }
            usedItem = true;
        });

        EventTrigger.Entry drag = new EventTrigger.Entry
        {
            eventID = EventTriggerType.Drag
        };
        drag.callback.AddListener((v) =>
        {
            ObjFollowMouse(dragGame);
        });

        EventTrigger.Entry dragEnd = new EventTrigger.Entry
        {
            eventID = EventTriggerType.EndDrag
        };
        dragEnd.callback.AddListener((v) =>
        {
            // The callback runs before the success check, whether or not the item is consumed.
            this.dragEnd?.Invoke();

            if (usedItem && dragGame.GetComponent<placeableObject>().draggedOutSuccessful == true)
            {
                GameObject.Destroy(instance.gameObject);
                dragGame.GetComponent<placeableObject>().acquiredByPlayer();
            }
        });


        eventTrigger.triggers.Add(dragBegin);
        eventTrigger.triggers.Add(drag);
        eventTrigger.triggers.Add(dragEnd);
    }


    private void ObjFollowMouse(GameObject gameObject)
    {
        if (gameObject != null)
        {
            // ScreenToWorldPoint needs a distance from the camera; 21.7 sets it, so the object
            // stays at that depth in front of the main camera.
            gameObject.transform.position = (UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, 21.7f)));
        }
    }

    public void AddCanBackEvent(Transform viewport)
    {
        var eventTrigger = viewport.gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry entranceEvent = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerEnter
        };
        entranceEvent.callback.RemoveAllListeners();
        entranceEvent.callback.AddListener((v) =>
        {
            if (dragGame != null)
            {
                placeableObject p = dragGame.GetComponent<placeableObject>();
                // Unlike AddOneTimeEvent, a normal drag (isdragging) also counts here, and
                // forceDragging is passed as returning.
                if (p.isdragging == true || p.forceDragging == true)
                {
                    usedItem = false;
                    coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index, p.forceDragging));
                }
            }
        });

        EventTrigger.Entry exitEvent = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerExit
        };
        exitEvent.callback.RemoveAllListeners();
        exitEvent.callback.AddListener((v) =>
        {
            usedItem = true;
            if (coroutine != null)
            {
                IEnumeratorManager.instance.StopCoroutine(coroutine);
            }
        });


        eventTrigger.triggers.Add(entranceEvent);
        eventTrigger.triggers.Add(exitEvent);
    }

    /// <summary>
    /// Runs every frame until forced dragging stops while the scroll view is active. It then
    /// restores the image, returns a rune unless returning, destroys the dragged copy and stops
    /// itself.
    /// </summary>
    private System.Collections.IEnumerator OnMouse(int index, bool returning = false)
    {
        placeableObject placeable = dragGame.GetComponent<placeableObject>();
        while (true)
        {
            if (!placeable.forceDragging && scrollView.activeInHierarchy == true)
            {
                usedItem = false;
                if (instance != null)
                {
                    instance.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    instance.GetComponent<Image>().raycastTarget = true;
                }

                if (dragGame != null)
                {
                    if (returning == false)
                    {
                        rune r = dragGame.GetComponent<rune>();

                        if (r != null)
                        {
                            // The rune comes back as a new draggable entry with its own
                            // DragGameCommand.
                            scrollView.GetComponentInParent<itemPanel>().getItem(r.runedata, true);
                        }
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

    public void AddOneTimeEvent(Transform viewport)
    {
        var eventTrigger = viewport.gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry entranceEvent = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerEnter
        };
        entranceEvent.callback.RemoveAllListeners();
        entranceEvent.callback.AddListener((v) =>
        {
            if (dragGame != null)
            {
                placeableObject p = dragGame.GetComponent<placeableObject>();
                // Only forced drags respond here, and OnMouse always gets returning false, so
                // runes are added back.
                if (p.forceDragging == true)
                {
                    usedItem = false;
                    coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index));
                }
            }
        });

        EventTrigger.Entry exitEvent = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerExit
        };
        exitEvent.callback.RemoveAllListeners();
        exitEvent.callback.AddListener((v) =>
        {
            // Leaving the panel restores usedItem, so a drop outside it consumes the item.
            usedItem = true;
            if (coroutine != null)
            {
                IEnumeratorManager.instance.StopCoroutine(coroutine);
            }
        });


        eventTrigger.triggers.Add(entranceEvent);
        eventTrigger.triggers.Add(exitEvent);
    }
}
