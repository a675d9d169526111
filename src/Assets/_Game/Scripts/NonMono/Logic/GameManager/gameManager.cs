/*
 * Runs one game session as a MonoBehaviour: Start links the atlas, camera, wave, UI and player
 * components and sets difficulty 1; onGameStart builds every grid, starts waves, stocks the shop
 * and sets the static inBattle flag; onGameEnd tears it all down, lists and grants spoils and
 * clears the flag. While inBattle is true, Update turns key presses into shop, XP, crafting and
 * panel actions, and the secondsCount coroutine ticks every runic, enemy and puppet once per
 * scaled second. enemiesList, puppetsList and playermanager are shared by all of these paths.
 * Tutorial progress is driven by comparing playermanager.tutorialState against fixed values offset
 * by statusPrefix. onGameStart must run before onGameEnd, since teardown walks the grid arrays it
 * creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Excel;
using UnityEngine.Experimental.Rendering;
using System.Data.Common;
using ExcelDataReader;
using System.Linq;
using TMPro;

public class gameManager : MonoBehaviour
{
    /* 遊戲設定：
    0 - 暫停, 1 - 正常, 2 - x2, 3 - x3, 4 - x4.
    */
    public int gameSpeed;

    /// <summary>
    /// Speed restored on unpause: pause(false) and the toggling pause() copy it into gameSpeed and
    /// Time.timeScale; shiftGameSpeedMult cycles it 1, 2, 3.
    /// </summary>
    public int gameSpeedMult = 1;


    /// <summary>
    /// 遊戲中會出現的敵人。
    /// </summary>
    public ArrayList enemiesList = new ArrayList();
    /// <summary>
    /// Ticked each second by secondsCount and destroyed, then replaced with a new list, in
    /// onGameEnd; entries are cast to puppet when enumerated, so any other type throws.
    /// </summary>
    public ArrayList puppetsList = new ArrayList();

    /// <summary>
    /// 參數什麽的
    /// </summary>
    public gridMeshCreate gridmeshcreate;
    /// <summary>
    /// wavemanager and ui are read from this same GameObject in Start; every method that uses them
    /// assumes Start has already run.
    /// </summary>
    private waveManager wavemanager;
    private uiManager ui;
    public GameObject implicitPlayer;
    public playerManager playermanager;
    public inGameWorkShop ingameworkshop;
    public battleFront theRedLine;

    /// <summary>
    /// 這個flag是紀錄我們玩家有沒有在戰鬥中
    /// 比如說清除了一波，我們倉庫出現了，正在選東西，那這個就會是否、這樣就可以出現多一些GUI而不至於breakt
    /// </summary>
    public static bool inBattle;


    public bool isForceDragging;
    public baseGrid[,] friendlyGrids;
    public baseGrid[,] enemyGrids;
    public baseGrid[,] specGrids;
    /// <summary>
    /// onGameStart casts indices 3 to 5 to craftingGrid and 6 to resultingGrid, so createSpecial
    /// must return at least seven grids of those types or the casts throw.
    /// </summary>
    public List<baseGrid> specialGrids = new List<baseGrid>(); //specialGrids [0:2] and [3:5] are crafting recipe; specialGrids [6] is the crafted thing
    /// <summary>
    /// Empty until onGameStart fills it; gridCraft reads each entry's placedObject, which is safe
    /// only because the C key is ignored until inBattle is set after that fill.
    /// </summary>
    public craftingGrid[] craftingGrids = new craftingGrid[3];
    public resultingGrid resultingGrids;
    public baseGrid[,] shopGrids;
    public GameObject inBattleMenu, popUpMenu;

    /// <summary>
    /// 戰場上的東西
    /// </summary>
    /// 

    public static Camera gameCamera;
    public runicsAtlas theAtlas;
    public runic runic;

    /// <summary>
    /// When true, a mouse release in Update skips the deselect-everything pass, so ending a drag
    /// does not close panels.
    /// </summary>
    public bool isDraggingObject;
    public itemPanel endGameSpoilsIndicator;
    public bool hasRunePageInitialized;
    /// <summary>
    /// Incremented by secondsCount before each one-second wait and reset to 0 in Start and
    /// onGameStart; every value divisible by 10 triggers endOfTurn.
    /// </summary>
    public int gameStartSeconds;
    public static bool isCardMode;
    /// <summary>
    /// Cache of spoils eligible for random drops; uncover sets it to null so getRandomSpoil
    /// rebuilds it once per uncovering run from the player's current state.
    /// </summary>
    public List<spoilData> spoilsPool;
    /// <summary>
    /// Offset added to every tutorial state compared in this class (19, 31, 58, 9, 28, 35, 54, 64,
    /// 69).
    /// </summary>
    public static int statusPrefix;



    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        gameStartSeconds = 0;
        // GameObject.Find returns null when no object has this name, so the chained GetComponent
        // would throw; the scene must contain these exact names.
        theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        gameCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        gameSpeed = 0;
        wavemanager = gameObject.GetComponent<waveManager>();
        ui = gameObject.GetComponent<uiManager>();
        playermanager = implicitPlayer.gameObject.GetComponent<playerManager>();
        // Needs playermanager from the line above, so the two lines must stay in this order.
        ui.updateAllInfo(playermanager);
        //GUI的加載和更新。
        StartCoroutine(secondsCount());

        inBattleMenu.SetActive(false);
        
        // setDifficulty reports to ui, so it has to come after ui is assigned; activateCall(false)
        // likewise.
        setDifficulty(1);
        ui.activateCall(false);
    }

    /// <summary>
    /// longPressSecs is the full hold length for F; longPressSecsLeft counts down while F is held
    /// and is reset to the full value on release.
    /// </summary>
    private float longPressSecs = 3f, longPressSecsLeft = 3f;

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        //清除所有選窗按鈕
        if (Input.GetMouseButtonUp(0))
        {
            // IsPointerOverGameObject is true over UI elements, so only clicks on empty world
            // space clear selections; the first matching context wins: battle panels, then tech
            // tree nodes, then placed runes.
            if(!EventSystem.current.IsPointerOverGameObject() && !isDraggingObject)
            {
                if(inBattle)
                {
                    ui.closeAllRightPanels();
                    if(ui.selectedRunic != null)
                        ui.selectedRunic.unselect();
                    ui.kindSwitch.isOn = false;
                    ui.abilitySwitch.isOn = false;
                    ui.bpActivated = false;
                    ui.IGWSActivated = false;
                    ui.bpSwitch.isOn = false;
                    ui.wsSwitch.isOn = false;
                    ui.enemyInfoPanel.SetActive(false);
                }
                else if(ui.techTreeUI.activeSelf == true)
                {
                    foreach(abstractNode n in playermanager.ownedTechTree.allNodes)
                    {
                        n.unselect();
                    }
                }
                else if(ui.runeUI.activeSelf == true)
                {
                    foreach(runeSlot n in playermanager.ownedRunePage.allRuneSlots)
                    {
                        if(n.placedRune != null)
                            n.placedRune.unselect();
                    }
                }
            }
        }
        

        // Every shortcut below (apart from Escape) works only while inBattle is true.
        if (Input.GetKeyUp("w") && inBattle)
        {
            ui.inGameWSActivate();
        }

        if (Input.GetKeyUp("k") && inBattle)
        {
            ui.kindSwitch.isOn = !ui.kindSwitch.isOn;
        }

        if (Input.GetKeyUp("a") && inBattle)
        {
            ui.abilitySwitch.isOn = !ui.abilitySwitch.isOn;
        }

        if (Input.GetKeyUp("b") && inBattle)
        {
            ui.backpackActivate();
        }

        // D is a paid refresh. During the tutorial it acts only at states 19, 31 and 58 (plus
        // statusPrefix), first advancing the narrative and then offering a fixed list; at any
        // other tutorial state D does nothing.
        if (Input.GetKeyUp("d") && inBattle)
        {
            //刷新商品
            if(!playermanager.doneTutorial)
            {
                if(playermanager.tutorialState == 19 + statusPrefix)
                {
                    playermanager.narrativeStep();
                    // Six fixed entries picked by tier and index from the atlas; refreshShop
                    // writes them into the first six shop slots.
                    List<runicData> offered = new List<runicData>();
                    offered.Add(theAtlas.runicLibraryByTier[0][1]);
                    offered.Add(theAtlas.runicLibraryByTier[0][0]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    refreshShop(false, offered);
                }

                if(playermanager.tutorialState == 31 + statusPrefix)
                {
                    playermanager.narrativeStep();
                    List<runicData> offered = new List<runicData>();
                    offered.Add(theAtlas.runicLibraryByTier[1][2]);
                    offered.Add(theAtlas.runicLibraryByTier[1][0]);
                    offered.Add(theAtlas.runicLibraryByTier[1][1]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    refreshShop(false, offered);
                }
                if(playermanager.tutorialState == 58 + statusPrefix)
                {
                    playermanager.narrativeStep();
                    List<runicData> offered = new List<runicData>();
                    offered.Add(theAtlas.runicLibraryByTier[0][3]);
                    offered.Add(theAtlas.runicLibraryByTier[0][7]);
                    offered.Add(theAtlas.runicLibraryByTier[1][1]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    offered.Add(theAtlas.runicLibraryByTier[0][6]);
                    refreshShop(false, offered);
                }
            }
            else
            { 
                refreshShop(false);
            }
            
        }

        // A short tap buys XP with the value 4 and rearms the hold countdown; ui.onFLongHold(0,
        // ...) resets the hold display.
        if(Input.GetKeyUp("f") && inBattle)
        {
            playermanager.buyXP(4);
            longPressSecsLeft = longPressSecs;
            ui.onFLongHold(0, longPressSecs);
        }

        if(Input.GetKeyUp("c") && inBattle)
        {
            gridCraft();
        }

        if(Input.GetKeyUp("i") && inBattle)
        {
            ui.enemyPanelActivate();
        }
        if(Input.GetKeyUp("q") && inBattle)
        {
            ui.runicPanelActivate();
        }

        // Time.deltaTime is scaled, so the countdown stops while paused. After 0.5 s held the UI
        // shows progress. Once the countdown drops below 0, buyXP is called every frame with the
        // elapsed hold: held 3.2 s gives longPressSecsLeft = -0.2 and buyXP(3.2).
        if(Input.GetKey("f") && inBattle)
        {
            longPressSecsLeft -= Time.deltaTime;
            if((longPressSecs - longPressSecsLeft) > 0.5f)
            {
                ui.onFLongHold(longPressSecs - longPressSecsLeft, longPressSecs);
            }
            if(longPressSecsLeft < 0)
                playermanager.buyXP(longPressSecs - longPressSecsLeft);
        }

        // Escape opens or closes the pausing battle menu during a run, and the non-pausing popup
        // menu outside one.
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            if(inBattle == true)
            {
                this.battleMenuToggle();
            }
            else
            {
                this.popupMenuToggle();
            }
        }
    }

    /// <summary>
    /// 之後要用在Escape鍵上。
    /// </summary>
    public void battleMenuToggle()
    {
        inBattleMenu.SetActive(!inBattleMenu.activeSelf);
        // Pause follows the menu's new visibility: opening it stops time, and closing it resumes
        // at gameSpeedMult.
        pause(inBattleMenu.activeSelf);
    }

    public void popupMenuToggle()
    {
        popUpMenu.SetActive(!popUpMenu.activeSelf);
    }

    /// <summary>
    /// 每當敵人生成時會執行的東西
    /// </summary>
    /// <param name="e"></param>
    public void onEnemySpawn(Enemy e)
    {
        // Passes each spawned enemy to every runic the player owns.
        foreach (runic r in playermanager.ownedRunics)
        {
            r.onEnemySpawn(e);
        }
    }


    /// <summary>
    /// isFree defaults to true, which skips the canRefreshShop check; a paid refresh returns early
    /// when it fails. Without a list, each shop grid refreshes on its own; with one, entries fill
    /// shopGrids[i, 0] in order.
    /// </summary>
    public void refreshShop(bool isFree = true, List<runicData> specify = null)
    {
        if(!isFree && !playermanager.canRefreshShop())
            return;
        if(specify == null)
        {
            foreach (shopGrid sg in shopGrids)
            {
                sg.refreshSlot();
            }
        }
        else
        {
            // Stops at the shorter of the grid count and the list: six offerings and five grids
            // fill five slots.
            for(int i = 0; i < Mathf.Min(shopGrids.Length, specify.Count); i++)
            {
                ((shopGrid)shopGrids[i, 0]).refreshSlot(specify[i]);
            }
        }
        
    }





    /// <summary>
    /// Started once in Start and never stopped. WaitForSeconds uses scaled time, so with
    /// Time.timeScale at 0 the loop stalls until play resumes.
    /// </summary>
    public IEnumerator secondsCount()
    {
        //count
        while (true)
        {
            gameStartSeconds++;
            yield return new WaitForSeconds(1f);
            // Runic, enemy and puppet ticks run only in battle, but playermanager.endOfSecond runs
            // every second in or out of battle.
            if(inBattle)
            {

                foreach(runic r in playermanager.ownedRunics)
                {
                    r.endOfSecond();
                }

                // The ArrayList must not gain or lose entries inside these endOfSecond calls,
                // because changing a collection while enumerating it throws
                // InvalidOperationException.
                foreach(Enemy e in enemiesList)
                {
                    e.endOfSecond();
                }

                foreach(puppet p in puppetsList)
                {
                    p.endOfSecond();
                }

                // With a one-second wait per count, this fires when the counter hits 10, 20, 30
                // and so on.
                if(gameStartSeconds % 10 == 0)
                {
                    endOfTurn();
                }


            }
            playermanager.endOfSecond();
        }
    }

    public void endOfTurn()
    {

    }

    /// <summary>
    /// Runics settle before the player. The tutorial advances here only at states 9, 28 and 35, the
    /// same states at which tutorialStateUpdate starts scripted waves.
    /// </summary>
    public void endOfWave()
    {
        foreach(runic r in playermanager.ownedRunics)
        {
            r.endOfWave();
        }
        playermanager.endOfWave();
        if(playermanager.tutorialState == 9 + statusPrefix || playermanager.tutorialState == 28 + statusPrefix || playermanager.tutorialState == 35 + statusPrefix)
        {
            if(!playermanager.doneTutorial)
                playermanager.narrativeStep();
        }
    }




    /// <summary>
    /// fromWave defaults to -1, and -1 % 50 is -1 in C#, so calls without a wave never hit the
    /// call-panel branches. Boss waves: 50 and 100 give remainder 0 and activate the call, 10 and
    /// 60 give remainder 10 and deactivate it, and 20, 50 and 100 award stars 1 to 3 at the current
    /// difficulty.
    /// </summary>
    public void onTakeDown(bool isBoss = false, int fromWave = -1)
    {
        playermanager.onTakeDown(isBoss);

        if(isBoss && fromWave % 50 == 0)
        {
            ui.activateCall(true);
        }
        if(isBoss && fromWave % 50 == 10)
        {
            ui.activateCall(false);
        }
        if(isBoss && fromWave == 20)
        {
            //第一顆星獲得
            playermanager.getStar(difficulty, 1);
        }
        else if(isBoss && fromWave == 50)
        {
            //第二顆星獲得
            playermanager.getStar(difficulty, 2);

        }
        else if(isBoss && fromWave == 100)
        {
            //第三顆星獲得
            playermanager.getStar(difficulty, 3);
        }
    }

    /// <summary>
    /// Ends the game with endType 2, which onGameEnd treats as the doubled-reward ending.
    /// </summary>
    public void reactCall()
    {
        onGameEnd(2);
    }

    /// <summary>
    /// Cycles 1 to 2 to 3 and back to 1; while paused it resets to 1. It then always unpauses, so
    /// the new value takes effect at once.
    /// </summary>
    public void shiftGameSpeedMult()
    {
        if(gameSpeedMult >= 3 || gameSpeed == 0)
        {
            gameSpeedMult = 1;
        }
        else
        {
            gameSpeedMult++;
        }
        pause(false);
    }

    /// <summary>
    /// Grids are built before waves and the shop start, and crafting and result slots are taken out
    /// of specialGrids. Scripted tutorial play applies only when the tutorial is unfinished and
    /// difficulty is 0; wavemanager gets the opposite as its flag.
    /// </summary>
    public void onGameStart()
    {
        gameStartSeconds = 0;
        gameSpeed = 1;
        gameSpeedMult = 1;
        friendlyGrids = gridmeshcreate.createFriendly();
        enemyGrids = gridmeshcreate.createEnemy();
        specGrids = gridmeshcreate.createSpec(playermanager.numOfSpecRows);
        shopGrids = gridmeshcreate.createShop();
        specialGrids = gridmeshcreate.createSpecial();
        for(int i = 0; i < 3; i ++)
        {
            craftingGrids[i] = (craftingGrid)specialGrids[i + 3];
        }
        resultingGrids = (resultingGrid)specialGrids[6];
        wavemanager.gameStart(difficulty, playermanager.doneTutorial || difficulty > 0);
        
        playermanager.onGameStart();
        ui.onGameStart(this.playermanager);
        // Outside the tutorial the shop gets a free random refresh. The tutorial's fixed opening
        // list is passed with isFree false, so it still depends on canRefreshShop.
        if(playermanager.doneTutorial || difficulty > 0)
        {
            refreshShop();
        }
        else if(!playermanager.doneTutorial && difficulty == 0)
        {
            List<runicData> offered = new List<runicData>();
            offered.Add(theAtlas.runicLibraryByTier[0][0]);
            offered.Add(theAtlas.runicLibraryByTier[0][4]);
            offered.Add(theAtlas.runicLibraryByTier[0][6]);
            offered.Add(theAtlas.runicLibraryByTier[0][6]);
            offered.Add(theAtlas.runicLibraryByTier[0][6]);
            offered.Add(theAtlas.runicLibraryByTier[0][6]);
            refreshShop(false, offered);
        }
        // inBattle is set only after all setup, because it opens up Update's shortcuts and the
        // per-second ticks that read these grids and lists.
        inBattle = true;
        isForceDragging = false;
        inBattleMenu.SetActive(false);
        // Resumes at the gameSpeedMult of 1 set above, which also sets Time.timeScale to 1.
        pause(false);
        
        gameCamera.gameObject.GetComponent<cameraManager>().resetPosition();
    }

    
    /// <summary>
    /// endType 2 doubles score and numSpoils before any rewards are computed, so the rune threshold
    /// and the uncover count both see the doubled values.
    /// </summary>
    public void onGameEnd(int endType = 0)
    {
        if(!playermanager.doneTutorial)
            playermanager.setTutorialState(2);
        if(endType == 2)
        {
            playermanager.score *= 2;
            playermanager.numSpoils *= 2;
        }

        // Restores a nonzero Time.timeScale, needed because the uncover coroutine started below
        // waits on scaled time and would never advance if the game ended while paused.
        pause(false);

        // The grid arrays keep references to destroyed objects until the next onGameStart rebuilds
        // them.
        foreach(baseGrid bg in friendlyGrids)
        {
            Destroy(bg.gameObject);
        }
        foreach(baseGrid bg in specGrids)
        {
            Destroy(bg.gameObject);
        }
        foreach(baseGrid bg in enemyGrids)
        {
            Destroy(bg.gameObject);
        }
        foreach(baseGrid bg in specialGrids)
        {
            Destroy(bg.gameObject);
        }
         // Items sitting in shop slots are separate objects and are destroyed before their grid.
         foreach(shopGrid bg in shopGrids)
        {
            if(bg.inSlotItem != null)
                Destroy(bg.inSlotItem.gameObject);
            Destroy(bg.gameObject);
        }
        foreach(Enemy e in enemiesList)
        {
            Destroy(e.gameObject);
        }
        enemiesList = new ArrayList();
        foreach(puppet p in puppetsList)
        {
            Destroy(p.gameObject);
        }
        puppetsList = new ArrayList();
        foreach(runic r in playermanager.ownedRunics)
        {
            Destroy(r.gameObject);
        }

        // Runs before ownedRunics is replaced. Unity defers Destroy to the end of the frame, so
        // the UI can still read this run's runics here.
        ui.onGameEnd(playermanager, endType);
        
        playermanager.ownedRunics = new ArrayList();
        wavemanager.gameEnd();
        endGameSpoilsIndicator.removeAllItems();
        // The summary shows souls first, then each nonzero mine tier, then shards if any.
        // Enum.Parse needs spoilKind members mine1 to mine5, and runic.qualityColors needs at
        // least five entries.
        endGameSpoilsIndicator.getItem(new spoilData(spoilKind.soul, playermanager.soulsAquired, Color.white));
        for(int i = 0; i < 5; i++)
        {
            if(playermanager.minesAquired[i] != 0)
                endGameSpoilsIndicator.getItem(new spoilData((spoilKind) Enum.Parse(typeof(spoilKind), "mine" + (i + 1)), playermanager.minesAquired[i], runic.qualityColors[i]));
        }
        if(playermanager.shardsAquired > 0)
        {
            endGameSpoilsIndicator.getItem(new spoilData(spoilKind.enemyShard, playermanager.shardsAquired, Color.white));
        }

        
        // Only for the doubled ending: the same souls, mines and shards are added to the panel a
        // second time and credited to the player through receiveSpoilContent.
        if(endType == 2)
        {
            spoilData toBeAquired = new spoilData(spoilKind.soul, playermanager.soulsAquired, Color.white);
            endGameSpoilsIndicator.getItem(toBeAquired);
            playermanager.receiveSpoilContent(toBeAquired);
            
            for(int i = 0; i < 5; i++)
            {
                if(playermanager.minesAquired[i] != 0)
                {
                    spoilData toBeAquired2 = new spoilData((spoilKind) Enum.Parse(typeof(spoilKind), "mine" + (i + 1)), playermanager.minesAquired[i], runic.qualityColors[i]);

                    endGameSpoilsIndicator.getItem(toBeAquired2);
                    
                    
                    playermanager.receiveSpoilContent(toBeAquired2);
                }
            }
            if(playermanager.shardsAquired > 0)
            {   
                spoilData toBeAquired3 = new spoilData(spoilKind.enemyShard, playermanager.shardsAquired, Color.white);
                endGameSpoilsIndicator.getItem(toBeAquired3);
                playermanager.receiveSpoilContent(toBeAquired3);
            }
                
        }

        // Awards a rune built from the final score once it reaches 1000 and runes are unlocked.
        if(playermanager.score >= 1000 && playermanager.unlockedRunes)
        {
            getSpoil(endGameSpoilsIndicator, new runeData(playermanager.score, true), true);
        }
        // A level of -1 means the spoil level comes from difficulty, and canVariate true allows
        // mine variations.
        StartCoroutine(uncover(endGameSpoilsIndicator, -1, true, null, null, true));
        playermanager.onGameEnd();
        inBattle = false;
    }

    public void quitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Draws one random spoil per remaining numSpoils, waiting 0.3 s before the first and 0.01 s
    /// less before each later one (0.3, 0.29, 0.28...). It updates the UI after each draw and saves
    /// player data once the count hits zero.
    /// </summary>
    public IEnumerator uncover(itemPanel ip, int specifyLevel = -1, bool canGiveSoul = true, TextMeshProUGUI counter = null, Button continueButton = null, bool canVariate = false)
    {
        spoilsPool = null;
        float waitTime = 0.3f;
        while(playermanager.numSpoils > 0)
        {
            yield return new WaitForSeconds(waitTime);
            playermanager.numSpoils --;
            waitTime -= 0.01f;
            getRandomSpoil(ip, specifyLevel, canGiveSoul, canVariate);
            ui.keepUpdateSpoils(playermanager, counter, continueButton);
        }
        playermanager.savePlayerData(false);
    }

    /// <summary>
    /// Picks an entry uniformly; Random.Range with int bounds excludes the top, and an empty pool
    /// makes the lookup throw. A negative level is replaced by calcSpoilByDifficulty.
    /// </summary>
    public void getRandomSpoil(itemPanel ip, int spoilLevel = -1, bool canGiveSoul = true, bool canVariate = false)
    {
        if(spoilsPool == null)
        {
            spoilsPool = getPossibleSpoils(runicsAtlas.allSpoilsPool, canGiveSoul);
        }

        int index = UnityEngine.Random.Range(0, spoilsPool.Count);
        spoilData toAcquire = spoilsPool[index];
        
        if(spoilLevel < 0)
        {
            spoilLevel = calcSpoilByDifficulty();
        }
        
        // Mine spoils vary with a chance of 10 + spoilLevel/10 percent, using integer division:
        // level 25 gives 12 percent.
        if(canVariate && toAcquire.spoilKind >= spoilKind.mine1 && toAcquire.spoilKind <= spoilKind.mine5 && UnityEngine.Random.Range(0, 100) < 10 + spoilLevel/10)
        {
            toAcquire = toAcquire.variation();
        }
        toAcquire.spoilLevel = spoilLevel;
        toAcquire.byDefaultQuantity();
        getSpoil(ip, toAcquire, true);
    }

    /// <summary>
    /// Iterates runicsAtlas.allSpoilsPool and keeps the entries whose isInPool accepts the current
    /// player and the canGiveSoul flag.
    /// </summary>
    public List<spoilData> getPossibleSpoils(List<spoilData> allSpoilsPool, bool canGiveSoul = true)
    {
        List<spoilData> ret = new List<spoilData>();

        foreach(spoilData sp in runicsAtlas.allSpoilsPool)
        {
            if(sp.isInPool(playermanager, canGiveSoul))
                ret.Add(sp);
        }

        return ret;
    }

    /// <summary>
    /// With playerReceive false, the spoil is only shown on the panel and not credited.
    /// </summary>
    public void getSpoil(itemPanel ip, spoilData toAcquire, bool playerReceive = true)
    {
        if(playerReceive)
            playermanager.receiveSpoilContent(toAcquire);
        ip.getItem(toAcquire);
    }
    public void getSpoil(itemPanel ip, runeData toAcquire, bool playerReceive = true)
    {
        if(playerReceive)
            playermanager.receiveRune(toAcquire);
        ip.getItem(toAcquire);
    }

    /// <summary>
    /// Each difficulty step moves the spoil level by 5 around difficulty 1, floored at 0:
    /// spoilLevel 3 gives 0 at difficulty 0 (3 - 5 = -2) and 13 at difficulty 3.
    /// </summary>
    public int calcSpoilByDifficulty()
    {
        return Mathf.Max(playermanager.spoilLevel + 5 * (difficulty - 1), 0);
    }

    public void backToMenu()
    {
        ui.backToMenu(this.playermanager);
    }

    /// <summary>
    /// 遊戲控制暫停啦快轉啦什麼的。
    /// 0 - 暫停, 1 - 正常, 2 - x2, 3 - x3, 4 - x4, 速度。
    /// </summary>
    public void pause()
    {
        // Toggles pause. Unpausing returns to gameSpeedMult rather than to a stored speed, and
        // autoSyncTransforms is switched on only while paused.
        if(gameSpeed != 0)
        {
            Physics.autoSyncTransforms = true;
            gameSpeed = 0;
        }
        else
        {
            Physics.autoSyncTransforms = false;
            gameSpeed = gameSpeedMult;
        }
        Time.timeScale = gameSpeed;
        ui.updateGameSpeedDisplay(gameSpeed);
    }

    /// <summary>
    /// Same as pause() but with an explicit target state, so repeated calls with the same argument
    /// leave the same result.
    /// </summary>
    public void pause(bool toPause)
    {
        if(toPause == true)
        {
            Physics.autoSyncTransforms = true;
            gameSpeed = 0;
        }
        else
        {
            Physics.autoSyncTransforms = false;
            gameSpeed = gameSpeedMult;
        }
        Time.timeScale = gameSpeed;
        ui.updateGameSpeedDisplay(gameSpeed);
    }

    public void giveCash(float amount)
    {
        playermanager.getCash(amount);
    }

    public void giveSoul(float amount)
    {
        playermanager.getSoul(amount);
    }

    public List<Enemy> getRandomEnemies(int count)
    {
        return new List<Enemy>();
    }

    /// <summary>
    /// Static access to MonoBehaviour.print for code that has no MonoBehaviour instance.
    /// </summary>
    public static void authorizePrint(string s)
    {
        print(s);
    }

    /// <summary>
    /// Static wrapper over Object.Instantiate so callers without an instance can spawn objects
    /// under a parent.
    /// </summary>
    public static GameObject authorizeInstantiate(GameObject go, Vector3 position, Quaternion q, Transform parent)
    {
        return Instantiate(go, position, q, parent);
    }

    public List<Enemy> pickRandomEnemies(int numbers, Vector3 originalRunicPos, float range, Enemy exclusion, bool canBeBoss = true)
    {
        List<Enemy> enemiesInRange = new List<Enemy>();
        // A range of 999 or more with no exclusion counts as unlimited and skips distance checks;
        // otherwise enemies must be strictly inside range and not equal to the exclusion. Bosses
        // are skipped when canBeBoss is false.
        if(exclusion != null || range < 999.0f)
        {
        for(int i = 0; i < enemiesList.Count; i++)
        {
            Enemy e = (Enemy) enemiesList[i];
            if(canBeBoss || !e.isBoss)
            {
                if(utils.distanceFrom(e.transform.position, originalRunicPos) < range && !e.Equals(exclusion))
                {
                    enemiesInRange.Add(e);
                }
            }
        }
        }
        else
        {
                    for(int i = 0; i < enemiesList.Count; i++)
        {
            Enemy e = (Enemy) enemiesList[i];
            if(canBeBoss || !e.isBoss)
            {
                    enemiesInRange.Add(e);
            }
        }
        }
        // With as many candidates as requested or fewer, all are returned in list order.
        if(enemiesInRange.Count <= numbers) return enemiesInRange;
        
        List<Enemy> ret = new List<Enemy>();
        int lastNeeded = numbers;
        int lastTotalSize = enemiesInRange.Count;
        foreach(Enemy e in enemiesInRange)
        {
            // Walks the candidates once, taking each with chance stillNeeded / stillRemaining:
            // needing 2 of 5, the first is taken at 2/5; if taken, the next chance is 1/4,
            // otherwise 2/4.
            float probability = (float)lastNeeded/lastTotalSize;
            if(UnityEngine.Random.Range(0f, 1f) < probability)
            {
                ret.Add(e);
                lastNeeded--;
                lastTotalSize--;
            }
            else
            {
                lastTotalSize--;
            }
        }
        return ret;
    }

    public void enableTechTree()
    {
        ui.enableTechTree();
    }

    public void disableTechTree()
    {
        ui.disableTechTree();
    }

    public void enableShopPanel()
    {
        ui.enableShopPanel();
    }

    public void disableShopPanel()
    {
        ui.disableShopPanel();
    }

    /// <summary>
    /// Rune levels are recomputed on every open, equipped runes are loaded only on the first open,
    /// and buffs are recomputed after the UI is shown.
    /// </summary>
    public void enableRunePage()
    {
        foreach(runeData rd in playermanager.ownedRunes)
        {
            rd.calcLevel();
        }
        if(!hasRunePageInitialized)
        {
            playermanager.updateEquippedRunes();
            hasRunePageInitialized = true;
        }
        ui.enableRunePage(playermanager);
        playermanager.ownedRunePage.updateBuff();
    }

    public void disableRunePage()
    {
        ui.disableRunePage();
    }

    public float getRewardMultiplier(float ret, bool isCash = false)
    {
        // Combines the player's own multiplier with the difficulty factor below.
        ret = playermanager.getRewardMultiplier(ret, isCash) * calcRewardByDifficulty(isCash);
        return ret;
    }

    /// <summary>
    /// Cash rewards are unaffected by difficulty. Other rewards are halved at difficulty 0 and
    /// otherwise scale with it: difficulty 3 gives three times the reward.
    /// </summary>
    public float calcRewardByDifficulty(bool isCash = false)
    {
        float ret = 1f;
        if(!isCash)
        {
        if(difficulty == 0)
            ret *= 0.5f;
        else ret *= difficulty;
        }
        return ret;
    }

    /// <summary>
    /// Kept in 0 to 5 by setDifficulty; writing the field directly bypasses that clamp and the UI
    /// update.
    /// </summary>
    public int difficulty = 1;

    /// <summary>
    /// Reads the three crafting slots. One runic alone turns into equipment at the result slot. Two
    /// runics with an empty result slot make a new runic. Any other mix does nothing.
    /// </summary>
    public void gridCraft()
    {
        if(playermanager.canCraft())
        {
            List<placeableObject> craftedThings = new List<placeableObject>();
            foreach(craftingGrid cr in craftingGrids)
            {
                if(cr.placedObject != null)
                    craftedThings.Add(cr.placedObject);
            }
            //先看單體符文，一堆變理智
            if(craftedThings.Count == 1 && craftedThings[0] is runic)
            {
                if(!playermanager.doneTutorial && playermanager.tutorialState == 54 + statusPrefix)
                {
                    playermanager.narrativeStep();
                }
                //出現一個東西
                ((runic) craftedThings[0]).sacrificeToEquipment(resultingGrids.transform.position, false);
                playermanager.craftDone();
            }
            else if(craftedThings.Count == 2 && resultingGrids.placedObject == null && craftedThings[0] is runic && craftedThings[1] is runic)
            {
                // Int Random.Range excludes the top, hence the +1. Tiers 1 and 3 roll 1 to 3,
                // giving resultTier 2 to 4 and a library index of resultTier - 1 (1 to 3), so the
                // product is one tier above a tier between its inputs.
                int resultTier = 1 + UnityEngine.Random.Range(Mathf.Min(craftedThings[0].tier, craftedThings[1].tier), Mathf.Max(craftedThings[0].tier, craftedThings[1].tier) + 1);
                int index = UnityEngine.Random.Range(0, theAtlas.runicLibraryByTier[resultTier - 1].Count);
                runicData toGenerate = theAtlas.runicLibraryByTier[resultTier - 1][index];
                // The runic field serves as the template: its ID and shop flag are set before
                // Instantiate so the clone starts with them.
                runic.runicID = toGenerate.runicID;
                runic.inShopOrLibrary = true;
                runic rResult = Instantiate(runic.gameObject, new Vector3(transform.position.x, transform.position.y, -0.2f), Quaternion.identity).gameObject.GetComponent<runic>();
                resultingGrids.acceptObject(rResult);
                // The new runic takes 0.8 of each input's XP.
                rResult.absorbXP((runic) craftedThings[0], 0.8f, true);
                rResult.absorbXP((runic) craftedThings[1], 0.8f, true);
                playermanager.craftDone();
            }
        }
    }



    public void shiftDifficulty(int amount)
    {
        setDifficulty(difficulty + amount);
    }

    /// <summary>
    /// Clamps to 0 to 5 (shiftDifficulty(10) from 1 gives 5) and then reports the result to the
    /// menu UI.
    /// </summary>
    public void setDifficulty(int amount)
    {
        difficulty = amount;
        if(difficulty < 0)
            difficulty = 0;
        if(difficulty > 5)
            difficulty = 5;

        ui.onMenuDifficultyModified(difficulty);
    }

    public void gainSpoil(int amount)
    {
        playermanager.gainSpoil(amount);
    }

    public bool decideIfHasSpoil()
    {
        // spoilsDropRate works as a percentage: 25 gives about a 25 percent chance, and 0 or less
        // never drops.
        float roll = UnityEngine.Random.Range(0f, 100f);
        if(playermanager.spoilsDropRate > roll)
            return true;
        return false;
    }

    /// <summary>
    /// At tutorial states 9, 28 and 35 a scripted wave starts, built from three int arrays of equal
    /// length (9, 10 and 10 entries); at states 64 and 69 waveStart gets null instead. Nothing
    /// happens once the tutorial is done.
    /// </summary>
    public void tutorialStateUpdate(int state)
    {
        //遊戲教學的波數操作，挺硬的弄
        if(state == 9 + statusPrefix && !playermanager.doneTutorial)
        {
            wavemanager.waveStart(new waveSpecifier(5f, 20f, new int[]{0, 0, 0, 0, 2, 2, 2, 2, 2}, new int[]{1, 5, 10, 15, 20, 25, 30, 35, 40}, new int[]{2, 3, 1, 4, 0, 2, 3, 1, 4}));
        }

        if(state == 28 + statusPrefix && !playermanager.doneTutorial)
        {
            wavemanager.waveStart(new waveSpecifier(5f, 20f, new int[]{2, 2, 2, 2, 2, 2, 0, 0, 1, 1}, new int[]{1, 2, 3, 4, 10, 11, 12, 13, 30, 40}, new int[]{1, 3, 0, 4, 1, 3, 0, 4, 2, 2}));
        }

        if(state == 35 + statusPrefix && !playermanager.doneTutorial)
        {
            wavemanager.waveStart(new waveSpecifier(5f, 20f, new int[]{2, 2, 2, 2, 0, 0, 0, 0, 4, 4}, new int[]{1, 2, 3, 4, 10, 11, 12, 13, 30, 40}, new int[]{1, 3, 0, 4, 1, 3, 0, 4, 2, 2}));
        }

        if(state == 64 + statusPrefix && !playermanager.doneTutorial)
        {
            wavemanager.waveStart(null);
        }

        if(state == 69 + statusPrefix && !playermanager.doneTutorial)
        {
            wavemanager.waveStart(null);
        }

    }
}
