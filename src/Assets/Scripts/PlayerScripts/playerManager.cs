/*
 * Holds the player's currencies, progression, owned runics, card piles and tutorial state, and
 * computes the stat, reward and cost formulas that other game objects ask it for. Saved values are
 * read from a JSON file shortly after Start and written back through savePlayerData, which first
 * re-runs reInitializePlayer so tech-tree and rune-page values are current. Friendly-grid runics
 * feed kindsList through updateKindsList, which then sets the global kind stats, the overheal cap
 * and which abilities are active. The calc* methods chain tech-tree, kind, workshop and rune-buff
 * factors for each stat index. Every balance setter pushes its new value to the uiManager taken
 * from gamemanager in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class playerManager : MonoBehaviour
{
    public float soul;
    public GameObject gamemanager;
    public inGameWorkShop ingameworkshop;
    private uiManager ui;
    public gameManager gm;
    public float cash = 20;
    private float startingCash = 20;
    /// <summary>
    /// One float balance per mine type; getMines accepts only types 0 to 4.
    /// </summary>
    public float[] mines = new float[5];
    /// <summary>
    /// Runic components the player holds, on spec or friendly grids. Its count is capped by
    /// checkCanAcquire, and the merge searches remove entries from it.
    /// </summary>
    public System.Collections.ArrayList ownedRunics = new System.Collections.ArrayList();
    public System.Collections.ArrayList onStageRunics = new System.Collections.ArrayList();
    public runic[] startRunics;
    public float wsBonusAttack;
    public float wsBonusAttackSpeed;
    public bool starupAcquired;
    public runicsAtlas theAtlas;
    public KnapsackPanel knapsackpanel;
    public runicsAtlas atlas;
    /// <summary>
    /// Static, so every playerManager shares it. It is loaded from the save and reset from the tech
    /// tree by reInitializePlayer.
    /// </summary>
    public static int miningAbility = 0;

    public techtreeManager ownedTechTree;
    /// <summary>
    /// The base arrays hold the neutral values (additive 0, multiplier 1). onGameStart passes
    /// clones of them to the tech tree to fill the live arrays, so the bases stay untouched between
    /// games.
    /// </summary>
    float[] baseBonusStatsFromTechtree = new float[] { 0, 0, 0, 0, 0, 0 };
    float[] baseStatsMultFromTechtree = new float[] { 1, 1, 1, 1, 1, 1 };
    float[] bonusStatsFromTechtree = new float[] { 0, 0, 0, 0, 0, 0 };
    float[] statsMultFromTechtree = new float[] { 1, 1, 1, 1, 1, 1 };

    public runePage ownedRunePage;
    /// <summary>
    /// Each of the six entries is one stat index: 0 attack, 1 armor, 2 health, 3 range, 4 attack
    /// speed, 5 mana, matching the calc* methods below. calculateGlobalEffect restarts from a clone
    /// of the base array each time, so repeated calls do not stack.
    /// </summary>
    public float[] baseGlobalStatsFromKind = new float[] { 0, 0, 0, 0, 0, 0 };
    public float[] globalStatsFromKind = new float[] { 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// Maps a kindID string to this player's own abstractKind copy. updateKindsList rebuilds it,
    /// and every per-kind lookup returns a neutral value for an absent key.
    /// </summary>
    public Hashtable kindsList = new Hashtable();
    public float overHealMax = 1;
    /// <summary>
    /// No single cost at or above this value passes the canAfford checks. reInitializePlayer
    /// recomputes it from baseReadAbility through the tech tree.
    /// </summary>
    public float readLimit = 10000;
    public float baseReadAbility = 10000;

    public float score = 0;
    public float gameStartTime;
    public float totalDamage;
    /// <summary>
    /// Static, so it is shared across instances. It only grows during a game, through
    /// calculateMDPS, and onGameStart and onGameEnd set it back to 0.
    /// </summary>
    public static float maxDPS = 0;

    public playerManager()
    {

    }

    public List<abstractAbility> ownedAbilities;
    public List<string> potentialAbilities;
    public float elementVitality;

    public int playerLevel = 1;
    public float playerXP = 0;
    public float xpUntilUpgrade = 12;
    public int basePopulation = 3;
    public int currentPopulation;
    /// <summary>
    /// Set by setLevel from the level data of the current level. The default gives everything to
    /// the first entry.
    /// </summary>
    public float[] drawChance = new float[] { 100, 0, 0, 0, 0 };
    public GameObject playerXPBar;
    public int refreshCost = 1;
    public int numSpoils;
    public float[] minesAquired = new float[5];
    public float soulsAquired = 0;
    public float shardsAquired = 0;

    public float miningEfficiency = 1;
    public float baseSpoilsDropRate = 10f;
    public float spoilsDropRate = 10;
    public int spoilLevel = 1;
    public float runicUpgradeHaste = 1;
    public bool unlockedRunes;
    public bool unlockedShards;
    public GameObject rune;
    public float runeEnergy = 0;
    public List<runeData> ownedRunes = new List<runeData>();
    public int numOfSpecRows = 1;

    public float timeFlask = 0f;
    /// <summary>
    /// Unix seconds of the last flask collection. A value of zero or less means accumulation has
    /// not started, and endOfSecond then stamps the current time.
    /// </summary>
    public long timeFlaskCollectedTime = -1;
    public long currTime = -1;
    /// <summary>
    /// Seconds needed to form one time flask. The default is 20 × 60 = 1200, and reInitializePlayer
    /// replaces it with the tech tree's tick speed applied to baseTimeFlaskTicks.
    /// </summary>
    public float timeFlaskTicks = 20 * 60;
    public float baseTimeFlaskTicks = 20 * 60;
    public float enemyShards;

    /// <summary>
    /// Indexed by difficulty (gm.difficulty), six slots each.
    /// </summary>
    public int[] maxWaves = new int[] { 0, 0, 0, 0, 0, 0 };
    public int[] stars = new int[] { 0, 0, 0, 0, 0, 0 };

    public int extraSlotsUnlocked = 0;
    public int[] crystals = new int[5];
    public bool unlockedTimeFlask;
    public cardPanelManager cardPanel;
    public GameObject card;
    /// <summary>
    /// masterDeck is the template deck. drawPile, hand and discardpile are the piles in play, and
    /// handCardEntities holds the card objects of the hand, kept parallel to hand.
    /// </summary>
    public cardgroup masterDeck = new cardgroup();
    public cardgroup drawPile = new cardgroup();
    public cardgroup hand = new cardgroup();
    public group<cardManager> handCardEntities = new group<cardManager>();
    public cardgroup discardpile = new cardgroup();
    public bool doneTutorial = false;
    public int tutorialState = 0;
    public Toggle tutorialToggle;
    public int craftingAvaliable = 10;



    // Start is called before the first frame update
    void Start()
    {
        // A stored tutorialState of 999 or more counts as finished; setTutorialState stores 1000
        // when the tutorial ends.
        doneTutorial = PlayerPrefs.GetInt("tutorialState", 0) >= 999;
        playerLevel = 1;
        playerXP = 0;
        xpUntilUpgrade = 12;
        atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();

        ui = gamemanager.GetComponent<uiManager>();
        gm = gamemanager.GetComponent<gameManager>();
        // Saved data is applied in a coroutine after a short wait. The resets below therefore run
        // first and do not overwrite the loaded values.
        StartCoroutine(loadPlayerDataAfterDelay(.01f));

        gameStartTime = 0;
        addAllPotentialAbilities();
        playerXPBar.SetActive(false);
        setCurrentPopulation(0);

        soulsAquired = 0;
        shardsAquired = 0;
        minesAquired = new float[5];

        // Any stored state at or above 999 sends 1000, which takes setTutorialState's finishing
        // branch and clears the narrative.
        if (!doneTutorial)
        {
            setTutorialState(0);

        }
        else
        {
            setTutorialState(1000);

        }

    }

    IEnumerator loadPlayerDataAfterDelay(float time)
    {
        yield return new WaitForSeconds(time);
        // Loading comes before reInitializePlayer because the tech tree must hold the saved nodes
        // before slots, limits and unlocks are derived from it.
        loadPlayerData();
        ownedTechTree.gameObject.SetActive(false);
        reInitializePlayer();
        // The flag on gameManager makes sure runes are equipped into the rune page only once,
        // whether this path or onGameStart reaches it first.
        if (!gm.hasRunePageInitialized)
        {
            gm.hasRunePageInitialized = true;
            updateEquippedRunes();
        }


        // A finished tutorial starts at difficulty 1; otherwise difficulty 0 is used for the
        // tutorial run.
        if (doneTutorial)
        {
            gm.setDifficulty(1);

        }
        else
        {
            gm.setDifficulty(0);
        }
        ui.updateAllInfo(this);
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Builds a fresh 8-card master deck, four copies each of atlas library entries 0 and 1. The
    /// draw pile is a deep copy, so drawing never removes cards from masterDeck.
    /// </summary>
    public void resetCardGroups()
    {
        discardpile = new cardgroup();
        hand = new cardgroup();
        handCardEntities = new group<cardManager>();

        masterDeck = new cardgroup();
        for (int i = 0; i < 4; i++)
        {
            carddata carddata = new runicCarddata(theAtlas.library[0], 0);
            masterDeck.Add(carddata);
            carddata = new runicCarddata(theAtlas.library[1], 0);
            masterDeck.Add(carddata);
        }
        drawPile = utils.DeepCopy<cardgroup>(masterDeck);

     

    }

    /// <summary>
    /// Counts, for each kind, the distinct runicIDs placed on friendly grids, so two runics with
    /// the same ID count once. Each kind found is stored as a copy, levelled, shown in the UI, and
    /// used to recompute the global effects and the active abilities. Spec grids are not scanned.
    /// </summary>
    public void updateKindsList()
    {
        kindsList = new Hashtable();
        baseGrid[,] allgrids = gm.friendlyGrids;
        var firstDim = allgrids.GetUpperBound(0);
        var secondDim = allgrids.GetUpperBound(1);
        for (int i = allgrids.GetLowerBound(0); i <= firstDim; i++)
        {
            for (int j = allgrids.GetLowerBound(1); j <= secondDim; j++)
            {
                baseGrid checkgrid = allgrids[i, j];
                if (checkgrid.placedObject != null)
                {
                    runic myrunic = checkgrid.placedObject.GetComponent<runic>();
                    if (myrunic != null)
                    {
                        foreach (abstractKind abskind in myrunic.getRunicClass())
                        {
                            string curkindID = abskind.kindID;
                            if (kindsList.ContainsKey(curkindID))
                            {
                                abstractKind curkind = (abstractKind)kindsList[curkindID];
                                // A duplicate runicID for a kind already seen is skipped, so the
                                // count grows by one per distinct ID only.
                                if (!curkind.uniqueRunicIDs.Contains(myrunic.runicID))
                                {
                                    curkind.incrementCount();
                                    curkind.uniqueRunicIDs.Add(myrunic.runicID);
                                }

                            }
                            else
                            {
                                // The first sighting stores a copy with a fresh ID set, so
                                // counting never changes the kind objects owned by the runic.
                                abstractKind newkind = abskind.makecopy();
                                newkind.uniqueRunicIDs = new HashSet<string>();
                                newkind.incrementCount();
                                newkind.uniqueRunicIDs.Add(myrunic.runicID);
                                kindsList[curkindID] = newkind;
                            }
                        }
                        // Races are counted exactly like classes, into the same table, keyed by
                        // kindID.
                        foreach (abstractKind abskind in myrunic.getRunicRace())
                        {
                            string curkindID = abskind.kindID;
                            if (kindsList.ContainsKey(curkindID))
                            {
                                abstractKind curkind = (abstractKind)kindsList[curkindID];
                                if (!curkind.uniqueRunicIDs.Contains(myrunic.runicID))
                                {
                                    curkind.incrementCount();
                                    curkind.uniqueRunicIDs.Add(myrunic.runicID);
                                }

                            }
                            else
                            {
                                abstractKind newkind = abskind.makecopy();
                                newkind.uniqueRunicIDs = new HashSet<string>();
                                newkind.incrementCount();
                                newkind.uniqueRunicIDs.Add(myrunic.runicID);
                                kindsList[curkindID] = newkind;
                            }
                        }
                    }
                }
            }
        }
        List<abstractKind> list = new List<abstractKind>();
        Hashtable abilityMappingInfo = new Hashtable();
        foreach (string key in kindsList.Keys)
        {
            abstractKind curkind = (abstractKind)kindsList[key];
            // The kind level has to be computed before getCorrespondingAbilityData,
            // calculateGlobalEffect and the stat lookups read it.
            curkind.calculateKindLevel();
            list.Add(curkind);

            AbilityBonusData abilityData = curkind.getCorrespondingAbilityData();
            if (abilityData != null)
            {

                // Hashtable.Add throws on a key already present, so two kinds that return the same
                // abilityKey would end the method here.
                abilityMappingInfo.Add(abilityData.abilityKey, abilityData);
            }
        }
        ui.updateKindsDisplayer(list);
        calculateGlobalEffect();

        // The table is keyed by abilityKey, and refreshOwnedAbilities looks it up by each
        // ability's abilityID. Abilities missing from it are deactivated.
        refreshOwnedAbilities(abilityMappingInfo);
    }

    /// <summary>
    /// Chains every kind's overheal function starting from 1, and every kind's global stat bonus
    /// starting from a clone of the base array. The last chained overheal value becomes
    /// overHealMax. The order of kinds follows Hashtable enumeration.
    /// </summary>
    public void calculateGlobalEffect()
    {

        float curOverheal = 1;
        List<AbilityBonusData> abilityKeys = new List<AbilityBonusData>();
        globalStatsFromKind = (float[])baseGlobalStatsFromKind.Clone();
        foreach (string key in kindsList.Keys)
        {
            abstractKind curkind = (abstractKind)kindsList[key];
            curOverheal = curkind.calculateOverhealAmount(curOverheal);
            if (curkind.getCorrespondingAbilityData() != null)
            {
                abilityKeys.Add(curkind.getCorrespondingAbilityData());
            }

            globalStatsFromKind = curkind.calcGlobalStatsBonus(globalStatsFromKind);

        }
        overHealMax = curOverheal;


    }


    public void endOfWave()
    {
        // Cash and soul rewards pass rune-page buffs 13 and 14 to gm.getRewardMultiplier. The save
        // is then written with inGame true, so tech-tree-derived values are not recomputed in
        // mid-game.
        getCash(gm.getRewardMultiplier(ownedRunePage.allRuneBuff.buffs[13], true));
        getSoul(gm.getRewardMultiplier(ownedRunePage.allRuneBuff.buffs[14], true));
        savePlayerData(true);
    }

    public void endOfTurn()
    {
        if (gameManager.inBattle)
        {
            if (gameManager.isCardMode) 
            { 
                drawCard();
            }
        }
    }

    /// <summary>
    /// Called once per second. In battle it updates max DPS, ticks one second off the cooldown of
    /// every active (non-passive, level above 0) ability, and ticks each kind. Out of battle it
    /// turns elapsed real time into time flasks once they are unlocked.
    /// </summary>
    public void endOfSecond()
    {
        if (gameManager.inBattle)
        {
            playerManager.maxDPS = calculateMDPS();
            ui.updateMDPSInfo(playerManager.maxDPS);
            foreach (abstractAbility ability in ownedAbilities)
            {
                if (ability.casttype != abilityCastType.passive)
                {
                    if (ability.skillLevel > 0)
                    {
                        ability.doCoolDown(1);
                    }
                }
            }
            foreach (abstractKind curkind in kindsList.Values)
            {

                curkind.endOfSecond();

            }
        }
        else
        {
            if (unlockedTimeFlask)
            {
                // Unix time in whole seconds from the UTC clock, so flasks keep forming while the
                // game is closed.
                TimeSpan t = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0));
                currTime = Convert.ToInt64(t.TotalSeconds);
                if (timeFlaskCollectedTime <= 0)
                {
                    timeFlaskCollectedTime = currTime;
                    savePlayerData();
                }
                else
                {
                    // Worked example: with 1200-second ticks and 3000 seconds elapsed,
                    // flasksFormed is 2. The collected time then advances by 2400, so the leftover
                    // 600 seconds count toward the next flask.
                    int flasksFormed = (int)((currTime - timeFlaskCollectedTime) / timeFlaskTicks);
                    if (flasksFormed != 0)
                    {
                        getTimeFlask(flasksFormed);
                        timeFlaskCollectedTime += (long)(flasksFormed * timeFlaskTicks);
                        savePlayerData();
                    }


                }



            }

            ui.updateTimeFlaskInfo(this);




        }

    }
    /// <summary>
    /// Adds to one mine balance. In battle it also adds score of amount × (type + 1) × wave number
    /// and tallies minesAquired; amounts of zero or less are ignored.
    /// </summary>
    public void getMines(int type, float amount, bool inBattle = true)
    {

        if (type < 0 || type > 4)
        {
            Debug.Log("Invalid mine type");
            return;
        }
        if (amount > 0)
        {
            mines[type] += amount;
            ui.updateMinesInfo(mines);

            if (inBattle)
            {
                // Example: 5 units of type 2 in wave 4 pass 5 × 3 × 4 = 60 to addScore, which then
                // multiplies by the difficulty.
                addScore(amount * (type + 1) * waveManager.waveNumber);
                minesAquired[type] += amount;

            }

        }


    }

    public void getCash(float amount)
    {
        cash += amount;
        ui.updateCashInfo(cash);

    }
    public void setCash(float amount)
    {
        cash = amount;
        ui.updateCashInfo(cash);
    }


    public void getSoul(float amount, bool inBattle = true)
    {
        soul += amount;
        if (inBattle) soulsAquired += amount;
        ui.updateSoulInfo(soul);

    }
    /// <summary>
    /// Type indexes the five crystal slots directly; the shown code does not check it here.
    /// </summary>
    public void getCrystal(int amount, int type)
    {
        crystals[type] += amount;
    }

    public bool useSoul(float amount)
    {
        // -1 is refused outright, whatever the soul balance is.
        if (amount == -1) return false;
        if (soul < amount)
        {

            return false;

        }
        soul -= amount;
        ui.updateSoulInfo(soul);
        return true;

    }

    public bool useCrystal(int amount, int type)
    {
        if (type >= crystals.Length || type < 0) { return false; }
        if (crystals[type] < amount)
        {

            return false;

        }
        crystals[type] -= amount;
        return true;

    }

    public void getRuneEnergy(float amount)
    {
        setRuneEnergy(amount + runeEnergy);
    }
    public void setRuneEnergy(float amount)
    {
        runeEnergy = amount;
        ui.updateRuneEnergyInfo(runeEnergy);
    }

    public void getTimeFlask(float amount)
    {
        setTimeFlask(amount + timeFlask);
    }
    public void setTimeFlask(float amount)
    {
        timeFlask = amount;
        ui.updateTimeFlaskInfo(timeFlask);
    }

    public void getEnemyShards(float amount, bool inBattle = true)
    {
        setEnemyShards(amount + enemyShards);
        if (inBattle) shardsAquired += amount;
    }

    public void setEnemyShards(float amount)
    {
        enemyShards = amount;
        ui.updateEnemyFragmentInfo(enemyShards);
    }

    public void loseRune(runeData rd)
    {
        ownedRunes.Remove(rd);
        reInitializePlayer();
        savePlayerData();
    }

    /// <summary>
    /// Every balance (soul, each mine, time flask, enemy shards) is tested before anything is
    /// deducted, so an unaffordable purchase changes nothing. The mines argument needs at least as
    /// many entries as this.mines. Unlike canAfford, readLimit is not checked here.
    /// </summary>
    public bool purchase(float soul, float[] mines, float timeFlask = 0, float enemyShard = 0)
    {
        if (this.soul < soul || this.timeFlask < timeFlask || enemyShards < enemyShard) { return false; }
        for (int i = 0; i < this.mines.Length; i++)
        {
            if (this.mines[i] < mines[i]) { return false; }
        }
        this.soul -= soul;
        ui.updateSoulInfo(this.soul);

        for (int i = 0; i < this.mines.Length; i++)
        {
            if (this.mines[i] < mines[i]) { ui.updateMinesInfo(this.mines); return false; }
            this.mines[i] -= mines[i];
        }
        ui.updateMinesInfo(this.mines);
        if (this.timeFlask < timeFlask)
        {
            return false;
        }
        // Paying goes through getTimeFlask and getEnemyShards with negated amounts, so the UI is
        // refreshed; the shard path passes inBattle false so the spend is not counted in
        // shardsAquired.
        getTimeFlask(-1 * timeFlask);

        if (enemyShards < enemyShard)
        {
            return false;
        }

        getEnemyShards(-1 * enemyShard, false);



        return true;
    }


    /// <summary>
    /// Pure check with no deductions. A soul cost equal to readLimit already fails, while a mine
    /// cost fails only above readLimit. Flask and shard costs are checked only when positive.
    /// </summary>
    public bool canAfford(float soul, float[] mines, float timeFlask = 0, float enemyShard = 0)
    {

        if (this.soul < soul || readLimit <= soul) { return false; }
        for (int i = 0; i < this.mines.Length; i++)
        {
            if (this.mines[i] < mines[i] || readLimit < mines[i]) { return false; }

        }

        if (timeFlask > 0)
        {
            if (!canAffordTimeFlask(timeFlask)) return false;
        }

        if (enemyShard > 0)
        {
            if (!canAffordEnemyShard(enemyShard)) return false;
        }



        return true;
    }

    public bool canAffordSoul(float soul)
    {

        if (this.soul < soul || readLimit <= soul) { return false; }




        return true;
    }

    public bool canAffordCrystal(int amount, int type)
    {
        if (type >= crystals.Length || type < 0) { return false; }
        if (crystals[type] < amount) { return false; }
        return true;
    }

    public bool canAffordRuneEnergy(float energy)
    {

        if (runeEnergy < energy || readLimit <= energy) { return false; }




        return true;
    }

    public bool canAffordTimeFlask(float flask)
    {

        if (timeFlask < flask || readLimit <= flask) { return false; }




        return true;
    }

    public bool canAffordEnemyShard(float shard)
    {

        if (enemyShards < shard || readLimit <= shard) { return false; }




        return true;
    }

    public bool canAffordMine(float mines, int mineType)
    {
        if (mineType >= this.mines.Length || mineType < 0) { return false; }
        if (this.mines[mineType] < mines || readLimit <= mines) { return false; }
        return true;
    }

    /// <summary>
    /// -1 is refused. Otherwise the cash is spent only when the balance covers the amount, and the
    /// return value tells the caller whether it was spent.
    /// </summary>
    public bool useCash(float amount)
    {
        if (amount == -1) return false;
        if (cash >= amount)
        {

            cash -= amount;
            ui.updateCashInfo(cash);
            return true;
        }
        return false;
    }

    public bool canUseCash(float amount)
    {
        if (amount == -1) return false;
        if (cash >= amount)
        {

            return true;
        }
        return false;
    }

    /// <summary>
    /// The tech tree turns the base starting cash into the effective amount; this overload does not
    /// change the cash balance.
    /// </summary>
    public float calculateStartingCash(float basestartingCash)
    {
        basestartingCash = ownedTechTree.calculateStartingCash(basestartingCash);


        return basestartingCash;
    }
    public float calculateStartingCash()
    {
        float toreturn = calculateStartingCash(startingCash);
        setCash(toreturn);
        return toreturn;
    }

    /// <summary>
    /// Resets the per-game state and order matters here. The tech-tree stat arrays are rebuilt
    /// before the starting runics are placed, and level 1 is set (loading level data 0) before
    /// population and refresh cost are reset. reInitializePlayer(false) then applies the tech tree
    /// and the rune buffs before the abilities are reset.
    /// </summary>
    public void onGameStart()
    {
        if (gameManager.isCardMode) 
        {
            resetCardGroups();
            drawCard();

        }
        // When the tutorial is unfinished, a game at difficulty 0 moves it to state 3. Any other
        // difficulty marks it done for this session only; the stored value is read back at
        // onGameEnd.
        if (!doneTutorial)
        {
            if (gm.difficulty == 0)
            {
                setTutorialState(3);
            } else
            {
                doneTutorial = true;
            }

        }
        else
        {
            doneTutorial = true;

        }
        cardPanel.gameObject.SetActive(gameManager.isCardMode);
        ingameworkshop.onGameStart();
        setScore(0);
        setCash(calculateStartingCash(startingCash));
        // Clones are passed so the tech tree works on copies of the neutral base arrays rather
        // than on the arrays themselves.
        this.bonusStatsFromTechtree = ownedTechTree.calcBonusStats((float[])this.baseBonusStatsFromTechtree.Clone());
        this.statsMultFromTechtree = ownedTechTree.calcStatsMult((float[])this.baseStatsMultFromTechtree.Clone());


        acquireStartingRunics();
        gameStartTime = Time.time;
        setTotalDamage(0);
        playerManager.maxDPS = 0;
        knapsackpanel.removeAllItems();
        playerXPBar.SetActive(true);
        setLevel(1);
        setXP(0);

        ui.updatePlayerXPandLevel(this);

        setCurrentPopulation(0);
        setRefreshCost(1);
        setSpoil(0);

        soulsAquired = 0;
        shardsAquired = 0;
        minesAquired = new float[5];

        reInitializePlayer(false);
        if (!gm.hasRunePageInitialized)
        {
            print("t2");
            updateEquippedRunes();
            gm.hasRunePageInitialized = true;
            
            


        }
        foreach (var ability in ownedAbilities)
        {
            ability.reset();
        }

        ui.updateCraftAvailable(this);
    }


    public void receiveRune(runeData rd)
    {
        ownedRunes.Add(rd);

    }

    /// <summary>
    /// Records the best wave for the current difficulty, saves, turns off every ability and reloads
    /// the tutorial flag from PlayerPrefs. That reload drops any in-session skip made in
    /// onGameStart.
    /// </summary>
    public void onGameEnd()
    {
        setCash(calculateStartingCash(startingCash));
        setScore(0);
        setTotalDamage(0);
        playerXPBar.SetActive(false);
        playerManager.maxDPS = 0;

        soulsAquired = 0;
        shardsAquired = 0;
        minesAquired = new float[5];


        // Keeps the larger of the stored best and the wave just reached, per difficulty.
        maxWaves[gm.difficulty] = Mathf.Max(maxWaves[gm.difficulty], waveManager.waveNumber);

        savePlayerData();

        foreach (var ability in ownedAbilities)
        {
            
            ability.skillLevel=0;
            ability.onDeactivate();
        }

        doneTutorial = PlayerPrefs.GetInt("tutorialState", 0) >= 999;

    }

    /// <summary>
    /// Creates two starting runics from the one startRunics[0] template. It sets the template's
    /// runicID before each Instantiate so each clone carries that ID, then places each clone on the
    /// first free grid.
    /// </summary>
    public void acquireStartingRunics()
    {

        startRunics[0].runicID = "Hunter";
        startRunics[0].inShopOrLibrary = false;
        runic newrunic = Instantiate(startRunics[0], new Vector3(-25, 5, -.2f), Quaternion.identity);
        newrunic.transform.localScale = new Vector3(3.2f, 3.2f, .1f);
        this.acceptByProperGrid(newrunic);
        ownedRunics.Add(newrunic);

        startRunics[0].runicID = "Vanguard";
        startRunics[0].inShopOrLibrary = false;
        newrunic = Instantiate(startRunics[0], new Vector3(-25, 5, -.2f), Quaternion.identity);
        newrunic.transform.localScale = new Vector3(3.2f, 3.2f, .1f);
        this.acceptByProperGrid(newrunic);
        ownedRunics.Add(newrunic);


    }



    /// <summary>
    /// Takes an existing runic object into ownedRunics when there is room. Any runic above one star
    /// adds score (tier + star)^star × wave number: tier 2 and star 2 in wave 3 give 4² × 3 = 48,
    /// before the difficulty factor.
    /// </summary>
    public bool acquireRunic(runic r)
    {
        if (!checkCanAcquire()) return false;

        r.inShopOrLibrary = false;
        if (r.star != 1) addScore(Mathf.Pow(r.tier + r.star, r.star) * waveManager.waveNumber);
        ownedRunics.Add(r);

        return true;
    }
    /// <summary>
    /// Builds a runic of the given ID from the template and places it on a grid. If an earlier
    /// findEquivalents call set starupAcquired, the new runic starts at star 2 and climbs one star
    /// for each further pair of that ID and star that findEquivalents removes.
    /// </summary>
    public bool acquireRunic(string runicID)
    {

        if (!checkCanAcquire()) return false;
        startRunics[0].runicID = runicID;
        startRunics[0].inShopOrLibrary = false;

        runic newrunic = Instantiate(startRunics[0], new Vector3(-25, 5, -.2f), Quaternion.identity);

        newrunic.transform.localScale = new Vector3(3.2f, 3.2f, .1f);

        ownedRunics.Add(newrunic);

        if (starupAcquired)
        {
            int star = 2;
            // Each successful findEquivalents(runicID, star) destroys two existing copies at that
            // star, so star keeps rising while pairs remain.
            while (findEquivalents(runicID, star)) { star += 1; }
            newrunic.star = star;
            starupAcquired = false;
        }
        acceptByProperGrid(newrunic);
        return true;

    }

    public bool checkCanAcquire(string runicID)
    {
        // Passes when a pair of star-1 copies could be merged, or when the owned count is below
        // the total grid cell count. The merge check runs first and already removes the pair when
        // one exists.
        if (!(findEquivalents(runicID, 1) || ownedRunics.Count < gm.specGrids.Length + gm.friendlyGrids.Length))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// findEquivalents runs first, so a possible merge is carried out even when free room would
    /// also allow the purchase. resetStarsByStar is then applied on either path.
    /// </summary>
    public bool checkCanAcquire(runic r)
    {
        if (!(findEquivalents(r) || checkCanAcquire()))
        { return false; }
        r.resetStarsByStar();
        return true;
    }

    /// <summary>
    /// Room means fewer owned runics than spec and friendly cells together (Length of a 2D array
    /// counts all its cells), plus either a free population slot or an empty spec cell.
    /// </summary>
    public bool checkCanAcquire()
    {
        if (ownedRunics.Count >= gm.specGrids.Length + gm.friendlyGrids.Length)
        {
            return false;
        }
        return hasSparePopulation() || hasSpareSpec();

    }

    public bool hasSpareSpec()
    {

        baseGrid[,] allgrids = gm.specGrids;
        var firstDim = allgrids.GetUpperBound(0);
        var secondDim = allgrids.GetUpperBound(1);
        for (int i = allgrids.GetLowerBound(0); i <= firstDim; i++)
        {
            for (int j = allgrids.GetLowerBound(1); j <= secondDim; j++)
            {
                if (allgrids[i, j].placedObject == null)
                {

                    return true;
                }
            }
        }
        return false;

    }

    /// <summary>
    /// Spec grids are filled first in row-major order from index 0. Friendly grids follow, scanned
    /// from the last row and column backwards. It returns false only when every cell is occupied.
    /// </summary>
    public bool acceptByProperGrid(runic r)
    {
        for (int i = 0; i < gm.specGrids.GetLength(0); i++)
        {
            for (int j = 0; j < gm.specGrids.GetLength(1); j++)
            {
                if (gm.specGrids[i, j].placedObject == null)
                {
                    gm.specGrids[i, j].acceptObject(r);
                    return true;
                }
            }
        }
        for (int i = gm.friendlyGrids.GetLength(0) - 1; i >= 0; i--)
        {
            for (int j = gm.friendlyGrids.GetLength(1) - 1; j >= 0; j--)
            {
                if (gm.friendlyGrids[i, j].GetComponent<baseGrid>().placedObject == null)
                {
                    gm.friendlyGrids[i, j].GetComponent<baseGrid>().acceptObject(r);
                    return true;
                }
            }
        }
        return false;


    }

    public void updateRunicStats()
    {
        foreach (runic r in this.ownedRunics)
        {
            r.resetBaseStats();

        }

    }


    /// <summary>
    /// Each listed kind the player owns changes the chance array in turn. Element 0 of the result
    /// then gets rune buff 2 added in place, so the caller's array object may be changed.
    /// </summary>
    public float[] calcSpecialAttackChance(float[] chance, string[] kinds)
    {

        foreach (string k in kinds)
        {

            if (kindsList.ContainsKey(k))
            {
                chance = ((abstractKind)kindsList[k]).calcSpecialAttackChance(chance);
            }
        }

        chance[0] += this.ownedRunePage.allRuneBuff.buffs[2];


        return chance;

    }

    public float[] calcSpecialAttackFactor(float[] factor, string[] kinds)
    {

        foreach (string k in kinds)
        {

            if (kindsList.ContainsKey(k))
            {
                factor = ((abstractKind)kindsList[k]).calcSpecialAttackFactor(factor);
            }
        }

        factor[0] += this.ownedRunePage.allRuneBuff.buffs[3];




        return factor;

    }

    /// <summary>
    /// Additive stat index 0: base plus tech-tree bonus plus global kind bonus plus each listed
    /// kind's own bonus. Kinds not in kindsList add 0.
    /// </summary>
    public float calcAttackBonus(float attack, string[] kinds)
    {

        float toreturn = attack + this.bonusStatsFromTechtree[0] + this.globalStatsFromKind[0];
        foreach (string k in kinds)
        {
            toreturn += getStatsBonusFromKind(k, 0);

        }

        return toreturn;

    }

    /// <summary>
    /// Multiplicative stat index 0. Example: mult 1, tech tree 1.2, one kind at 1.5, workshop 1.1
    /// and rune buff 0 of 10 give 1 × 1.2 × 1.5 × 1.1 × 1.1 = 2.178.
    /// </summary>
    public float calcAttackMult(float mult, string[] kinds)
    {
        float toreturn = mult * this.statsMultFromTechtree[0];
        foreach (string k in kinds)
        {
            toreturn *= getStatsMultFromKind(k, 0);

        }
        toreturn *= this.ingameworkshop.getUpgradedAttack();

        toreturn *= 1 + this.ownedRunePage.allRuneBuff.buffs[0] / 100;

      

        return toreturn;
    }
    public float calcArmorBonus(float armor, string[] kinds)
    {

        float toreturn = armor + this.bonusStatsFromTechtree[1] + this.globalStatsFromKind[1];
        foreach (string k in kinds)
        {

            toreturn += getStatsBonusFromKind(k, 1);
        }


        return toreturn;

    }

    public float calcArmorMult(float mult, string[] kinds)
    {
        float toreturn = mult * this.statsMultFromTechtree[1];
        foreach (string k in kinds)
        {
            toreturn *= getStatsMultFromKind(k, 1);

        }
        toreturn *= this.ingameworkshop.getUpgradedArmor();

        toreturn *= 1 + this.ownedRunePage.allRuneBuff.buffs[7] / 100;


        return toreturn;
    }

    public float calcHealthBonus(float health, string[] kinds)
    {

        float toreturn = health + this.bonusStatsFromTechtree[2] + this.globalStatsFromKind[2];
        foreach (string k in kinds)
        {

            toreturn += getStatsBonusFromKind(k, 2);
        }


        return toreturn;

    }

    public float calcHealthMult(float mult, string[] kinds)
    {
        float toreturn = mult * this.statsMultFromTechtree[2];
        foreach (string k in kinds)
        {
            toreturn *= getStatsMultFromKind(k, 2);

        }
        toreturn *= this.ingameworkshop.getUpgradedHealth();


      
        toreturn *= 1 + this.ownedRunePage.allRuneBuff.buffs[6] / 100;


        return toreturn;

    }

    public float calcRangeBonus(float range, string[] kinds)
    {
        float toreturn = range + this.bonusStatsFromTechtree[3] + this.globalStatsFromKind[3];
        foreach (string k in kinds)
        {

            toreturn += getStatsBonusFromKind(k, 3);
        }


        return toreturn;
    }

    /// <summary>
    /// The range multiplier has no workshop factor, unlike attack, armor, health and attack speed;
    /// its rune buff is index 4.
    /// </summary>
    public float calcRangeMult(float mult, string[] kinds)
    {
        float toreturn = mult * this.statsMultFromTechtree[3];
        foreach (string k in kinds)
        {
            toreturn *= getStatsMultFromKind(k, 3);

        }

        toreturn *= 1 + this.ownedRunePage.allRuneBuff.buffs[4] / 100;

      

        return toreturn;
    }


    public float calcAttackSpeedBonus(float attackSpeed, string[] kinds)
    {

        float toreturn = attackSpeed + this.bonusStatsFromTechtree[4] + this.globalStatsFromKind[4];
        foreach (string k in kinds)
        {

            toreturn += getStatsBonusFromKind(k, 4);
        }


        return toreturn;
    }

    public float calcAttackSpeedMult(float mult, string[] kinds)
    {
        float toreturn = mult * this.statsMultFromTechtree[4];
        foreach (string k in kinds)
        {
            toreturn *= getStatsMultFromKind(k, 4);

        }
        toreturn *= this.ingameworkshop.getUpgradedAttackSpeed();

        toreturn *= 1 + this.ownedRunePage.allRuneBuff.buffs[1] / 100;
       

       

        return toreturn;
    }

    /// <summary>
    /// Mana has only this additive form, with no multiplier method.
    /// </summary>
    public float calcManaBonus(float mana, string[] kinds)
    {

        float toreturn = mana + this.bonusStatsFromTechtree[5] + this.globalStatsFromKind[5];
        foreach (string k in kinds)
        {

            toreturn += getStatsBonusFromKind(k, 5);
        }


        return toreturn;

    }

    /// <summary>
    /// Looks for owned runics equivalent to r. If r can merge with one copy, the first match is
    /// enough; otherwise a second match is needed, and both matches are removed after r absorbs
    /// their XP. Each merge adds a star to r and retries until no match remains. It returns right
    /// after changing ownedRunics, so the enumeration in progress never advances again.
    /// </summary>
    public bool findEquivalents(runic r)
    {
        runic target = null;
        foreach (runic r2 in this.ownedRunics)
        {
            if (r2.isEquivalent(r))
            {
                if (target == null)
                {


                    target = r2;
                    if (!r.canMergeBy2())
                    {
                        continue;
                    }
                    r.absorbXP(target, 1, xpWarning: true);
                    this.starupAcquired = true;
                    r.star += 1;
                    // The recursive call merges again at the new star, so for example two merges
                    // in a row can lift r by two stars within one call.
                    while (findEquivalents(r))
                    {
                    }
                    return true;

                }
                else
                {
                    ownedRunics.Remove(target);
                    r.absorbXP(target, 1, xpWarning: true);

                    ownedRunics.Remove(r2);
                    r.absorbXP(r2, 1, xpWarning: true);

                    this.starupAcquired = true;
                    r.star += 1;
                    while (findEquivalents(r))
                    {
                    }
                    return true;

                }

            }


        }

        return false;

    }

    /// <summary>
    ///  search if runics of the given ID and star exist. If 2 exist, remove both of them and flag a star-up.
    /// </summary>
    /// <returns></returns>
    public bool findEquivalents(string runicID, int star)
    {
        // Besides removing both copies from ownedRunics, it takes each off its grid and destroys
        // its GameObject. Only the first pair found is removed per call.
        runic target = null;
        foreach (runic r2 in this.ownedRunics)
        {
            if (r2.isEquivalent(runicID, star))
            {
                if (target == null)
                {

                    target = r2;

                }
                else
                {
                    ownedRunics.Remove(target);
                    target.placedgrid.loseObject(target);

                    Destroy(target.gameObject);
                    ownedRunics.Remove(r2);
                    r2.placedgrid.loseObject(r2);

                    Destroy(r2.gameObject);

                    this.starupAcquired = true;
                    return true;

                }

            }


        }

        return false;

    }

    /// <summary>
    /// Stars per difficulty only ever rise; the UI is told the old and new counts before the store
    /// changes. The save is written either way.
    /// </summary>
    public void getStar(int difficulty, int index)
    {
        if (stars[difficulty] < index)
        {
            ui.updateStars(stars[difficulty], index);
            stars[difficulty] = index;
        }
        savePlayerData();

    }

    public void loadPlayerData()
    {
        string saved = Application.persistentDataPath + "/" + "playerData.json";   // the player's save; else the shipped new player's
        // JsonUtility fills a playerData from the saved text. Every field below replaces the
        // current value, except stars, which is kept when the save has none.
        playerData playerdata = JsonUtility.FromJson<playerData>(File.Exists(saved) ? File.ReadAllText(saved) : utils.ReadJsonData("playerData.json"));
        this.mines = playerdata.mines;
        this.soul = playerdata.souls;
        miningAbility = playerdata.miningAbility;
        this.ownedRunes = playerdata.ownedRunes;
        this.runeEnergy = playerdata.runeEnergy;
        this.timeFlask = playerdata.timeFlask;
        this.enemyShards = playerdata.enemyShards;
        this.timeFlaskCollectedTime = playerdata.lastTimeFlaskCollection;
        this.crystals = playerdata.crystals;
        this.maxWaves = playerdata.maxWaves;
        if (playerdata.stars != null) this.stars = playerdata.stars;
        // The tech tree is restored last from its integer array; reInitializePlayer derives its
        // values afterwards.
        this.ownedTechTree.setByIntArr(playerdata.techtree);



    }

    /// <summary>
    /// Recomputes derived player values first (the tech-tree part only when not inGame), then
    /// serialises the balances, tech tree, runes and records and overwrites the save file in
    /// persistentDataPath.
    /// </summary>
    public void savePlayerData(bool inGame = false)
    {


        this.reInitializePlayer(inGame);
        string json = JsonUtility.ToJson(new playerData()
        {
            souls = this.soul,
            mines = this.mines,
            miningAbility = playerManager.miningAbility,
            techtree = this.ownedTechTree.toIntArr(),
            ownedRunes = this.ownedRunes,
            runeEnergy = this.runeEnergy,
            timeFlask = this.timeFlask,
            enemyShards = this.enemyShards,
            lastTimeFlaskCollection = this.timeFlaskCollectedTime,
            maxWaves = this.maxWaves,
            crystals = this.crystals,
            stars = this.stars
        });

        using (StreamWriter writer = new StreamWriter(Application.persistentDataPath + "/" + "playerData.json"))
        {
            writer.WriteLine(json);
            writer.Close();
        }
    }

    public static int runeLevelBase = 10;
    /// <summary>
    /// With inGame false, the slots, drop rates, read limit, flask tick speed, unlocks and mining
    /// values are rebuilt from the tech tree. The rune-page buffs are always refreshed, so mid-game
    /// saves keep the tech-tree values fixed and only update buffs.
    /// </summary>
    public void reInitializePlayer(bool inGame = false)
    {

        if (!inGame)
        {
            runeLevelBase = this.ownedTechTree.calcRuneLevelBase(10);
            numOfSpecRows = 1 + ownedTechTree.getNumOfSpecRowsBonus();
            spoilsDropRate = ownedTechTree.calcSpoilDropRate(baseSpoilsDropRate);
            spoilLevel = this.ownedTechTree.calcSpoilLevel(1);
            runicUpgradeHaste = this.ownedTechTree.calcRunicUpgradeHaste(1f);
            readLimit = this.ownedTechTree.calcReadAbility(this.baseReadAbility);
            extraSlotsUnlocked = ownedTechTree.getExtraSlots();
            timeFlaskTicks = ownedTechTree.calcTickspeed(this.baseTimeFlaskTicks);
        }



        this.ownedRunePage.updateBuff();
        if (!inGame)
        {
            this.unlockedRunes = ownedTechTree.runeUnlocked();
            this.unlockedTimeFlask = ownedTechTree.timeFlaskUnlocked();
            this.unlockedShards = ownedTechTree.shardsUnlocked();
            playerManager.miningAbility = this.ownedTechTree.getPlayerMiningAbility();
            // This must follow updateBuff because it reads rune buff 16. Example: buff 20 and
            // tech-tree efficiency 1.5 give 1.2 × 1.5 = 1.8.
            this.miningEfficiency = (1 + this.ownedRunePage.allRuneBuff.buffs[16] / 100) * ownedTechTree.getPlayerMiningEfficiency();


        }
        this.ui.onPlayerReinitialized(this);

    }

    public int getMiningAbility()
    {
        return playerManager.miningAbility;
    }
    /// <summary>
    /// Returns the whole playerData.json text from streamingAssetsPath, not from the persistent
    /// save.
    /// </summary>
    public string ReadData()
    {
        using (StreamReader reader = File.OpenText(Application.streamingAssetsPath + "/" + "playerData.json"))
        {
            string fileContent = reader.ReadToEnd();

            reader.Close();
            return fileContent;
        }
    }

    /// <summary>
    /// A boss gives a random equipment item, score 10 × wave and a free shop refresh. Any other
    /// enemy gives score equal to the wave number, 1 player XP, and 1 enemy shard once shards are
    /// unlocked.
    /// </summary>
    public void onTakeDown(bool isBoss = false)
    {

        if (isBoss)
        {
            getRandomEquipmentInBP();
            addScore(10 * waveManager.waveNumber);
            setRefreshCost(0);
        }
        else
        {
            addScore(waveManager.waveNumber);
            addXP(1);
            if (unlockedShards)
            {
                getEnemyShards(1);
            }
        }

    }
    public void getRandomRunicInBP()
    {
        // Random.Range with integer bounds excludes the upper bound, so any library index can be
        // picked.
        var randomIndex = UnityEngine.Random.Range(0, theAtlas.library.Count);
        runicData itemToGet = theAtlas.library[randomIndex];
        this.knapsackpanel.getItem(itemToGet);
    }
    public void getRandomEquipmentInBP()
    {
        var randomIndex = UnityEngine.Random.Range(0, theAtlas.allEquipmentsLibrary.Count);
        equipmentData itemToGet = theAtlas.allEquipmentsLibrary[randomIndex];
        this.knapsackpanel.getItem(itemToGet);
    }

    /// <summary>
    /// Scales every gain by gm.difficulty, so at difficulty 0 the score never grows.
    /// </summary>
    public void addScore(float score)
    {
        setScore(this.score + score * gm.difficulty);
    }

    public void setScore(float score)
    {
        this.score = score;
        this.ui.updateScoreInfo(this.score);
    }

    public int getCountLevel(string kindID)
    {
        if (kindsList.ContainsKey(kindID))
        {
            return ((abstractKind)kindsList[kindID]).kindLevel;
        }
        return 0;
    }
    public float getStatsBonusFromKind(string kindID, int statIndex)
    {
        if (kindsList.ContainsKey(kindID))
        {
            return ((abstractKind)kindsList[kindID]).getStatsBonus(statIndex);
        }
        return 0;
    }
    public float getStatsMultFromKind(string kindID, int statIndex)
    {
        if (kindsList.ContainsKey(kindID))
        {
            return ((abstractKind)kindsList[kindID]).getStatsMult(statIndex);
        }
        return 1;
    }

    /// <summary>
    /// A kind's XP multiplier is its related node amount plus 1. A missing kind or a kind without a
    /// node gives 1, leaving XP unchanged.
    /// </summary>
    public float getXPMultFromKind(string kindID)
    {
        if (kindsList.ContainsKey(kindID))
        {
            if (((abstractKind)kindsList[kindID]).relatedKindNode != null)
                return ((abstractKind)kindsList[kindID]).relatedKindNode.getAAmount() + 1;

        }
        return 1;
    }
    public float getHasteBonus(string[] kinds)
    {

        float toreturn = 0;

        foreach (string k in kinds)
        {
            toreturn += getHasteFromKind(k);
        }




        return toreturn;

    }

    public float getHasteFromKind(string kindID)
    {
        if (kindsList.ContainsKey(kindID))
        {
            return ((abstractKind)kindsList[kindID]).getHaste();
        }
        return 0;
    }

    public void OnDamageDealt(float amount)
    {


        setTotalDamage(totalDamage + amount);
    }

    public void setTotalDamage(float amount)
    {


        this.totalDamage = amount;

    }

    /// <summary>
    /// Keeps the highest average damage per second seen, where the average is the total damage over
    /// the seconds since gameStartTime.
    /// </summary>
    public float calculateMDPS()
    {

        return Mathf.Max(playerManager.maxDPS, totalDamage / (Time.time - gameStartTime));


    }

    public void setElementVitality(float amount)
    {
        elementVitality = amount;
    }
    public void incrementElementVitality(float amount)
    {
        setElementVitality(elementVitality + amount);
    }


    /// <summary>
    /// Starts from 0.9 and lets every owned runic's inherent skill, then the applied skill of its
    /// first equipment, change the value in turn.
    /// </summary>
    public float calculateElementVitalityDecayAmount()
    {
        float toReturn = .9f;
        foreach (runic curRunic in ownedRunics)
        {
            if (curRunic.inherentSkill != null)
            {
                toReturn = curRunic.inherentSkill.calculateElementVitalityDecayAmount(toReturn);
            }
            if (curRunic.equipped1 != null)
            {
                if (curRunic.equipped1.appliedSkill != null)
                {
                    toReturn = curRunic.equipped1.appliedSkill.calculateElementVitalityDecayAmount(toReturn);
                }
            }

        }
        return toReturn;
    }

    /// <summary>
    /// Creates one instance of each of the six ability types. refreshOwnedAbilities later turns
    /// them on or off by kind data rather than adding or removing them.
    /// </summary>
    public void addAllPotentialAbilities()
    {
        ownedAbilities.Add(ScriptableObject.CreateInstance<tidalCall>());
        ownedAbilities.Add(ScriptableObject.CreateInstance<battleFrontAbility>());
        ownedAbilities.Add(ScriptableObject.CreateInstance<goldenFinger>());
        ownedAbilities.Add(ScriptableObject.CreateInstance<flashingOrbAbility>());
        ownedAbilities.Add(ScriptableObject.CreateInstance<goldenBoard>());

        ownedAbilities.Add(ScriptableObject.CreateInstance<SpacialCurse>());
    }

    /// <summary>
    /// Abilities found in the mapping get their data and onGainedAbility; all others go to skill
    /// level 0 and are deactivated. The displayer is refreshed afterwards.
    /// </summary>
    public void refreshOwnedAbilities(Hashtable abilityMappingInfo)
    {
        foreach (abstractAbility ability in ownedAbilities)
        {

            if (abilityMappingInfo.ContainsKey(ability.abilityID))
            {

                AbilityBonusData abilityData = (AbilityBonusData)abilityMappingInfo[ability.abilityID];
               
                ability.setAbilityData(abilityData);

                ability.onGainedAbility();

            }
            else
            {
                ability.skillLevel = 0;
                ability.onDeactivate();
            }
        }

        ui.updateAbilityDisplayer(ownedAbilities);

    }

    /// <summary>
    /// Each ability with a skill level above 0 changes the value in turn. Cash rewards then get
    /// rune buff 11 as a percentage and other rewards buff 12; for example, ret 10 with buff 20
    /// becomes 12.
    /// </summary>
    public float getRewardMultiplier(float ret, bool isCash = false)
    {

        foreach (abstractAbility ability in ownedAbilities)
        {
            if (ability.skillLevel > 0)
            {
                ret = ability.getRewardMultiplier(ret);
            }
        }
        if (isCash)
        {
            ret *= 1 + this.ownedRunePage.allRuneBuff.buffs[11] / 100;

        }
        else
        {
            ret *= 1 + this.ownedRunePage.allRuneBuff.buffs[12] / 100;
        }
        return ret;
    }

    public float calcRunicXPGained(float xp, string[] kinds)
    {
        
        xp *= 1 + this.ownedRunePage.allRuneBuff.buffs[15] / 100;
        foreach (string k in kinds)
        {
            xp *= getXPMultFromKind(k);
        }


        return xp;

    }


    /// <summary>
    /// While the tutorial runs, buying is allowed only at state 22 (which also advances the
    /// tutorial) or state 29, both offset by gameManager.statusPrefix. With the default, 4 cash
    /// buys 4 XP.
    /// </summary>
    public void buyXP(float amount = 4f)
    {
        if (!doneTutorial)
        {
            if (tutorialState == 22 + gameManager.statusPrefix) { narrativeStep(); }
            else if (tutorialState != 29 + gameManager.statusPrefix) { return; }
        }
         if (useCash(amount))
        {
            addXP(amount);
        }
    }

    public void addXP(float amount)
    {
        setXP(playerXP + amount);
    }

    /// <summary>
    /// Leftover XP carries over. Example: 10 XP plus 4 with 12 needed leaves 2 at level 2, whose
    /// requirement comes from level data index 1. The loop stops once the level passes 15.
    /// </summary>
    public void setXP(float amount)
    {
        this.playerXP = amount;
        while (playerXP >= this.xpUntilUpgrade && playerLevel <= 15)
        {
            playerXP -= this.xpUntilUpgrade;

            upgradePlayer();

        }
        ui.updatePlayerXPandLevel(this);
    }

    public void upgradePlayer()
    {
        setLevel(playerLevel + 1);


    }

    /// <summary>
    /// Level data is read at index level - 1, so level must be at least 1 and inside allLevelDatas.
    /// Reaching level 3 at tutorial step 29 advances the tutorial.
    /// </summary>
    public void setLevel(int level)
    {
        this.playerLevel = level;
        this.drawChance = atlas.allLevelDatas[level - 1].chance;
        this.xpUntilUpgrade = atlas.allLevelDatas[level - 1].xpToNext;
        ui.updatePlayerXPandLevel(this);
        ui.updatePopulationInfo(this);
        if (level == 3 && tutorialState == 29+gameManager.statusPrefix&&!doneTutorial) { narrativeStep(); }
    }

    /// <summary>
    /// Population cap grows one per level: base 3 at level 1 gives 4.
    /// </summary>
    public int getMaxPopulation()
    {
        return this.basePopulation + this.playerLevel;
    }

    public void shiftCurrentPopulation(int amount)
    {
        setCurrentPopulation(currentPopulation + amount);

    }

    public void setCurrentPopulation(int amount)
    {
        this.currentPopulation = amount;
        ui.updatePopulationInfo(this);
    }

    public bool hasSparePopulation()
    {
        return this.currentPopulation < this.getMaxPopulation();
    }

    public void shiftRefreshCost(int amount)
    {
        setRefreshCost(amount + this.refreshCost);

    }
    public void setRefreshCost(int amount)
    {
        this.refreshCost = amount;
        ui.updateRefreshPriceInfo(this);
    }

    /// <summary>
    /// Charges the current refresh cost and raises it by 1 for next time: 1, then 2, then 3. Boss
    /// takedowns reset it to 0 and onGameStart to 1. If cash is short, the price text flickers and
    /// nothing changes.
    /// </summary>
    public bool canRefreshShop()
    {
        if (this.useCash(this.refreshCost))
        {
            shiftRefreshCost(1);

            return true;
        }
        this.ui.flickerPriceText();
        return false;

    }

    public void gainSpoil(int num)
    {
        setSpoil(numSpoils + num);
    }
    public void setSpoil(int num)
    {
        this.numSpoils = num;
        ui.updateSpoilsInfo(this);
    }
    /// <summary>
    /// Soul and mine spoils are credited with inBattle false, so they skip the in-battle tallies
    /// and score. Mine kinds map to mine indexes by their offset from mine1. Crystal kinds from
    /// flameCrystal to rockCrystal add one crystal at their offset from flameCrystal, whatever the
    /// quantity.
    /// </summary>
    public void receiveSpoilContent(spoilData spoil)
    {


        if (spoil.spoilKind == spoilKind.soul)
        {
            getSoul(spoil.quantity, false);
        }
        else if (spoil.spoilKind <= spoilKind.gem)
        {
            getMines((int)spoil.spoilKind - (int)spoilKind.mine1, spoil.quantity, false);
        }
        else if (spoil.spoilKind == spoilKind.runeEnergy)
        {
            this.getRuneEnergy(spoil.quantity);
        }
        else if (spoil.spoilKind == spoilKind.enemyShard)
        {
            this.getEnemyShards(spoil.quantity);
        }
        else if (spoil.spoilKind == spoilKind.timeFlask)
        {
            this.getTimeFlask(spoil.quantity);
        }
        else
        {
            if (spoil.spoilKind >= spoilKind.flameCrystal && spoil.spoilKind <= spoilKind.rockCrystal)
            {
                this.getCrystal(1, (int)spoil.spoilKind - (int)spoilKind.flameCrystal);
            }
        }

    }

    /// <summary>
    /// Rune buff 8 reduces damage by that percentage, capped at 80: buff 30 leaves 70% of the
    /// damage, and buff 100 still leaves 20%.
    /// </summary>
    public float calculateDamageRunicsTaken(float damage)
    {
        damage *= 1 - Mathf.Min(ownedRunePage.allRuneBuff.buffs[8], 80f) / 100;

        return damage;
    }

    /// <summary>
    /// The rune page gets 3 + extraSlotsUnlocked slots. A rune's equipped value is its 1-based slot
    /// number, and 0 means unequipped. Runes pointing past the last slot are set back to unequipped
    /// instead of being placed.
    /// </summary>
    public void updateEquippedRunes()
    {
        this.ownedRunePage.resetUnlockedSlots(3 + extraSlotsUnlocked);
        for (int i = 0; i < ownedRunes.Count; i++)
        {
            if (ownedRunes[i].equipped > 0)
            {
                if (ownedRunes[i].equipped > 3 + extraSlotsUnlocked)
                {
                    ownedRunes[i].equipped = 0;
                    continue;

                }
                // The display panel supplies the GameObject that is copied. The copy gets this
                // runeData and goes into slot equipped - 1.
                this.rune = ui.ownedRunesDisplayPanel.getItem(ownedRunes[i], true, true);

                GameObject toequip = Instantiate(this.rune);
                toequip.GetComponent<rune>().runedata = ownedRunes[i];
                this.ownedRunePage.allRuneSlots[ownedRunes[i].equipped - 1].acceptRune(toequip.GetComponent<rune>());
            }

        }

    }


    public void drawCard(int amount = 1)
    {
        for(int i = 0; i < amount; i++)
        {
            // An empty draw pile is refilled from a shuffled deep copy of the discard pile, which
            // then starts empty. If both are empty, that draw is skipped.
            if (drawPile.Count<=0)
            {
                discardpile.Shuffle();
                drawPile = utils.DeepCopy<cardgroup>(discardpile);
                discardpile = new cardgroup();
            }
            if (drawPile.Count > 0)
            {
                // selectRandom is passed true; the card data goes to hand, and its spawned
                // cardManager to handCardEntities, keeping the two lists parallel.
                carddata card = drawPile.selectRandom(true);
                GameObject cardObject = cardPanel.generateCard(card);
                hand.Add(card);
                handCardEntities.Add(cardObject.GetComponent<cardManager>());
            }
            
        }
        onCardGroupsUpdated();
    }

    /// <summary>
    /// Moves the card's data from hand to the discard pile, so drawCard can recycle it once the
    /// draw pile runs out.
    /// </summary>
    public void onUseCard(cardManager card)
    {
        discardpile.Add(card.carddata);
        hand.Remove(card.carddata);
        handCardEntities.Remove(card);
        onCardGroupsUpdated();
    }

    public void onCardGroupsUpdated()
    {
        ui.updateCardGroupsCounts(this);
    }

    /// <summary>
    /// Refusal also flickers the craft text. craftDone is the only shown code that lowers the
    /// count, starting from 10.
    /// </summary>
    public bool canCraft()
    {
        if (craftingAvaliable <= 0) { ui.flickerCraftText(this); }
        return craftingAvaliable > 0;
    }
    public void craftDone()
    {
        craftingAvaliable -= 1;
        ui.updateCraftAvailable(this);
    }


    public void narrativeStep()
    {
        setTutorialState(tutorialState + 1);
 
    }

    /// <summary>
    /// Indexes past the narrative text atlas, or any call while doneTutorial is set, end the
    /// tutorial: state 1000 is stored in PlayerPrefs, the narrative is cleared and the toggle is
    /// unchecked. Otherwise the state's text is shown and both managers are notified.
    /// </summary>
    public void setTutorialState(int state)
    {
        tutorialState = state;
        if (tutorialState >= runicsAtlas.narrativeTextAtlas.Length || doneTutorial)
        {
            doneTutorial = true;
            tutorialState = 1000;
            PlayerPrefs.SetInt("tutorialState", 1000);
            ui.setNarrative("",0);
            if (tutorialToggle.isOn)
            {
                tutorialToggle.isOn = false;
            }
            return;
        }
        float flickerTime = 1;
        bool flicker = true;
        // The listed states show their text with flicker off and a flicker time of -1; every other
        // state uses flicker with time 1.
        foreach(int s in new int[] { 8, 9, 10,15,16,17,19,20,22,25,28,29,31,32,33,35,37,38,41,46,48,54, 58, 60, 62, 64, 69 })
        {
            if (s == state)
            {
                flicker = false;
                flickerTime = -1;
                break;
            }
        }
        ui.setNarrative(runicsAtlas.narrativeTextAtlas[state], flickerTime,flicker);
        gm.tutorialStateUpdate(tutorialState);
        ui.tutorialStateUpdate(tutorialState);

     
    }


    /// <summary>
    /// Turning the toggle on clears doneTutorial before setTutorialState(0); otherwise the done
    /// flag would send that call straight to the finishing branch. Turning it off sets the flag
    /// first, so state 1000 takes the finishing branch.
    /// </summary>
    public void toggleTutorialActivation(Toggle toggle)
    {
        if (toggle.isOn)
        {
            doneTutorial = false;
            setTutorialState(0);
            PlayerPrefs.SetInt("tutorialState", 0);
            ui.setNarrative("", 0);
            
        } else
        {
            doneTutorial = true;
            setTutorialState(1000);
            PlayerPrefs.SetInt("tutorialState", 1000);
        }
    }
}
