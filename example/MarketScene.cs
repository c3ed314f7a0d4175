// The host's part: builds the market scene as the engine would load it, with blank sprites and
// sounds, wiring fields and events through Engine.Set and persistent calls as the Inspector would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class MarketScene
{
    public static void Build()
    {
        LocalizationSettings.StringTable = new Dictionary<string, string>
        {
            ["EndDay"] = "The day is over",
            ["BuyersInMarket"] = "Buyers are still in the market",
            ["DayIsNotOver"] = "The day is not over yet"
        };
        PlayerState normal = State("Normal", PlayerStateType.Normal, true, true, true, true);
        PlayerState carry = State("Carry", PlayerStateType.Carry, true, true, false, false);
        PlayerState wash = State("Wash", PlayerStateType.Wash, true, false, true, false);
        PlayerState wait = State("Wait", PlayerStateType.Wait, false, false, false, false);
        PlayerState cashier = State("Cashier", PlayerStateType.Cashier, false, false, false, false);
        // Note names each asset by its own text. newRack goes to every Rack, and the three dirt
        // notes go to DirtSpawner.
        Natification newRack = Note("A new rack is open"), dirt50 = Note("The market is half dirty"),
            dirt75 = Note("The market is three quarters dirty"), dirt100 = Note("The market is all dirty");

        // Obj with a null parent makes a root object. The camera gets no components of its own and
        // is only handed to PlayerDataLoader as playerCamera.
        GameObject camera = Obj("MainCamera", null, 0, 0);
        GameObject hud = Obj("HUD", null, 0, 0);
        TextMeshProUGUI moneyText = Text("Money", hud), timeText = Text("Time", hud), dayText = Text("Day", hud);
        TextMeshProUGUI[] taxTexts = { Text("RentTax", hud), Text("ElectricityTax", hud), Text("WaterTax", hud) };
        Image heldItem = Obj("HeldItem", hud, 0, 0, typeof(Image)).GetComponent<Image>();
        heldItem.gameObject.SetActive(false);
        GameObject walkUI = Obj("WalkUI", hud, 0, 0, typeof(Image));
        GameObject interractButton = Obj("InterractButton", hud, 0, 0, typeof(Image));
        interractButton.SetActive(false);
        GameObject energyUI = Obj("EnergyUI", hud, 0, 0);
        energyUI.SetActive(false);
        Slider energySlider = Obj("EnergySlider", energyUI, 0, 0, typeof(Slider)).GetComponent<Slider>();
        ParticleSystem energyParticle = Obj("EnergyParticle", hud, 0, 0, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        TextMeshProUGUI natificationText = Text("Natification", hud);
        natificationText.gameObject.SetActive(false);
        GameObject gameoverPanel = Obj("GameoverPanel", hud, 0, 0);
        Text("GameoverText", gameoverPanel).text = "Game over";
        gameoverPanel.SetActive(false);
        Button dayButton = Obj("DayButton", hud, 0, 0, typeof(Button)).GetComponent<Button>();
        GameObject endDayPanel = Obj("EndDayPanel", hud, 0, 0);
        TextMeshProUGUI endDayText = Text("EndDayText", endDayPanel);
        Button endDayButton = Obj("EndDayButton", endDayPanel, 0, 0, typeof(Button)).GetComponent<Button>();
        endDayPanel.SetActive(false);
        GameObject leaveButton = Obj("LeaveButton", hud, 0, 0, typeof(Button));
        leaveButton.SetActive(false);
        GameObject arrow = Obj("SelectArrow", null, 0, 0);
        Add<SpriteRenderer>(arrow, "sprite", Blank("Arrow"));
        arrow.SetActive(false);

        // The player: child 1 / child 1 holds the info panel's switcher.
        GameObject player = Obj("Player", null, 0, 0, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
        // Program's walk command finds the player through this tag.
        player.tag = "Player";
        Add<SpriteRenderer>(Obj("Body", player, 0, 0), "sprite", Blank("Player"));
        // Body was made first, so PlayerCanvas is child 1 of the player. WaitSlider precedes
        // RackInfo, making RackInfo child 1 of PlayerCanvas. Adding a child earlier in either list
        // shifts these indices.
        GameObject playerCanvas = Obj("PlayerCanvas", player, 0, 1);
        Slider waitSlider = Obj("WaitSlider", playerCanvas, 0, 0, typeof(Slider)).GetComponent<Slider>();
        waitSlider.gameObject.SetActive(false);
        GameObject rackInfo = Obj("RackInfo", playerCanvas, 0, 0);
        GameObject infoPanel = Obj("InfoPanel", rackInfo, 0, 0);
        Obj("InfoImage", infoPanel, 0, 0, typeof(Image));
        Text("InfoText", infoPanel);
        infoPanel.SetActive(false);
        // Only the normal, washing and wait states go here. Carry and cashier go to BoxStorage and
        // CashierJobObject further down.
        PlayerJobStates jobStates = Add<PlayerJobStates>(player, "normalState", normal, "washingState", wash, "waitState", wait);
        BoxPlayerController boxPlayer = Add<BoxPlayerController>(player);
        Add<PlayerAnimation>(player, "AU", player.GetComponent<AudioSource>());
        PlayerInterract playerInterract = Add<PlayerInterract>(player, "InterractButton", interractButton, "selectArrow", arrow, "WaitSlider", waitSlider);
        Add<RackInfoActiveSwicher>(rackInfo, "PanelObject", infoPanel, "playerInterract", playerInterract);
        // InventoryUI sits on the HUD object, not on the player, and Inventory reaches it through
        // its UI field.
        InventoryUI inventoryUI = Add<InventoryUI>(hud, "selectedItemImage", heldItem);
        Inventory inventory = Add<Inventory>(player, "UI", inventoryUI, "playerTransform", player.transform);
        Add<PlayerCharacteristics>(player);
        PlayerUI playerUI = Add<PlayerUI>(hud, "walkUI", walkUI, "energySlider", energySlider, "EnergyUI", energyUI, "energySpendParticle", energyParticle);

        // Products: index i of the infos is ProductType i; Cleaning is not sold.
        GameObject droppedBox = Obj("DroppedBox", null, 0, 0, typeof(SpriteRenderer), typeof(BoxCollider2D));
        GameObject droppedMop = Obj("DroppedMop", null, 0, 0, typeof(SpriteRenderer), typeof(BoxCollider2D));
        // The outer index is the ProductType value, so type 1 yields Tomato and Cucumber and type
        // 4 yields Bread and Bun.
        string[][] productNames = { new string[0], new[] { "Tomato", "Cucumber" }, new[] { "Apple", "Pear" }, new[] { "Water", "Juice" }, new[] { "Bread", "Bun" } };
        // Each cost is used twice: as every product's productCost and as its info's
        // CostProductType. For example, type 2 gives 5 for both.
        float[] costs = { 0, 4, 5, 3, 6 };
        Sprite mopSprite = Blank("Mop");
        // The mop gets ItemID 0 and is the first entry in items, so its ID equals its list
        // position.
        MopItemSO mopItem = Asset<MopItemSO>("MopItem", "Prefab", droppedMop, "ItemSprite", mopSprite, "ItemID", 0);
        List<ItemSO> items = new List<ItemSO> { mopItem };
        ProductInfo[] infos = new ProductInfo[productNames.Length];
        // Each pass builds one ProductInfo. index i of infos holds ProductType i, and later code
        // relies on that to read infos[type].
        for (int type = 0; type < infos.Length; type++)
        {
            string typeName = ((ProductType)type).ToString();
            // The colour is (type/4, i, 1 − type/4). For example, type 1's first product gives
            // (0.25, 0, 0.75), and type 2's second gives (0.5, 1, 0.5).
            Product[] products = productNames[type].Select((name, i) => Asset<Product>(name, "productName", name, "ProductTexture", Blank(name), "Mass", 1f,
                "type", (ProductType)type, "productCost", costs[type], "productColor", new Color(type / 4f, i, 1 - type / 4f))).ToArray();
            // Type 0 gets no box, so its info's itemSO is null. Other types take items.Count as
            // their ID before being added, giving boxes IDs 1 to 4 that match their list
            // positions.
            ItemBoxSO boxItem = type == 0 ? null : Asset<ItemBoxSO>(typeName + "Box", "Prefab", droppedBox, "ItemSprite", Blank(typeName + "Box"), "ItemID", items.Count);
            if (boxItem != null)
                items.Add(boxItem);
            infos[type] = Asset<ProductInfo>(typeName, "ProductTypeName", typeName, "ProductTypeSprite", Blank(typeName),
                "BoxProductTypeSprite", Blank(typeName + "Box"), "CostProductType", costs[type], "itemSO", boxItem, "Products", products);
        }
        // The database is built after the loop so it holds the mop and all four boxes.
        Set(inventory, "database", Asset<ItemDatabase>("ItemDatabase", "items", items.ToArray()));
        GameObject productsInfo = Obj("ProductsInfo", null, 0, 0);
        productsInfo.tag = "ProductsInfo";
        ProductsInformation productsInformation = Add<ProductsInformation>(productsInfo, "Products", infos);

        // Money, statistics, notifications, game over, panels.
        GameObject systems = Obj("Systems", null, 0, 0);
        // Money starts at 100. MoneyUI is created inline on the HUD with a one-element text array.
        MoneyManager money = Add<MoneyManager>(systems, "money", 100f, "UI", Add<MoneyUI>(hud, "MoneyText", new[] { moneyText }));
        Add<MarketStats>(systems);
        Add<NatificationSystem>(systems, "natificationText", natificationText);
        Add<GameoverManager>(systems, "gameoverPanel", gameoverPanel);
        PanelsScreenBlocks panels = Add<PanelsScreenBlocks>(systems);
        Add<MarketProductManager>(systems);
        Add<PlayerDataLoader>(systems, "player", player, "playerCamera", camera);
        // Only the dropped box is listed in statePrefabs.
        Save save = Add<Save>(systems, "statePrefabs", new[] { droppedBox });

        // Buyers.
        GameObject spawnerObject = Obj("BuyerSpawner", null, 0, -12);
        // The first two buyers become the presets, and the third becomes the tutorial buyer.
        GameObject[] buyers = { Buyer("BuyerA", false), Buyer("BuyerB", false), Buyer("TutorialBuyer", true) };
        BuyerSpawner spawner = Add<BuyerSpawner>(spawnerObject, "buyerSpawnPoint", spawnerObject.transform, "timeToSpawn", 20, "timeMultiplyer", 1f,
            "minTimeToSpawn", 5, "BuyerPresets", buyers.Take(2).ToArray(), "TutorialBuyer", buyers[2]);

        // Dirt.
        GameObject dirt = Obj("Dirt", null, 0, 0, typeof(SpriteRenderer), typeof(BoxCollider2D));
        ParticleSystem puddle = Obj("Puddle", dirt, 0, 0, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        ParticleSystem splash = Obj("Splash", dirt, 0, 0, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // Two new AudioClips stand in for sounds. Each clip carries only the name set here.
        Add<Dirt>(dirt, "WashClip", new AudioClip { name = "Wash" }, "puddleParticle", puddle, "waterSplashParticle", splash,
            "WaitTime", 2f, "AnytimeLeave", true, "SelectedArrowPosition", dirt.transform);
        // Dirt is given its components before MakePrefab, just like the buyer, mop and box
        // prefabs.
        Engine.MakePrefab(dirt);
        GameObject dirtSpawnerObject = Obj("DirtSpawner", null, 0, 0);
        Sprite[] dirtSprites = { Blank("Puddle"), Blank("Mud") };
        // Each pair is a local position under DirtSpawner. The spots are named DirtSpot1 to
        // DirtSpot4 in order, for example (4, −3) becomes DirtSpot4. All four share the same
        // prefab and sprite pair.
        DirtSpawn[] spots = new[] { (-4, 2), (4, 2), (-4, -3), (4, -3) }.Select((p, i) =>
            Add<DirtSpawn>(Obj("DirtSpot" + (i + 1), dirtSpawnerObject, p.Item1, p.Item2), "DirtPrefab", dirt, "DirtSprites", dirtSprites)).ToArray();
        DirtSpawner dirtSpawner = Add<DirtSpawner>(dirtSpawnerObject, "dirtSpawns", spots, "buyerSpawner", spawner,
            "marketDirtContamination50", dirt50, "marketDirtContamination75", dirt75, "marketDirtContamination100", dirt100);

        // The mop locker and the mop left on the floor.
        Add<MopDropped>(droppedMop, "timeToReturn", 10, "mopItem", mopItem, "AnytimeLeave", true, "SelectedArrowPosition", droppedMop.transform);
        Engine.MakePrefab(droppedMop);
        // The locker is placed at (−8, −4), on the opposite side from the storage at (8, −4).
        GameObject locker = Obj("MopLocker", null, -8, -4, typeof(BoxCollider2D));
        Add<SpriteRenderer>(locker, "sprite", Blank("LockerWithMop"));
        Add<Mop>(locker, "mopItem", mopItem, "WashingState", wash, "NormalState", normal, "mopSprite", mopSprite,
            "lockerSprites", new[] { Blank("LockerWithMop"), Blank("EmptyLocker") }, "inventoryUI", inventoryUI, "SelectedArrowPosition", ArrowPoint(locker));

        // The storage, its panel and the box left on the floor.
        Add<BoxDropped>(droppedBox, "playerCarryState", carry, "initOnPlay", true);
        // GetComponent here returns the BoxDropped added on the previous line. BoxInterract must
        // therefore be added after it, so that PickupBox has a target.
        Add<BoxInterract>(droppedBox, "onInterract", On(droppedBox.GetComponent<BoxDropped>(), "PickupBox"), "carryState", carry,
            "WaitInterracing", true, "WaitTime", 1f, "AnytimeLeave", true, "SelectedArrowPosition", droppedBox.transform);
        Engine.MakePrefab(droppedBox);
        GameObject storageObject = Obj("Storage", null, 8, -4, typeof(BoxCollider2D));
        Add<SpriteRenderer>(storageObject, "sprite", Blank("Storage"));
        // The storage's collider is set to 2 by 2, the same size as each rack's Info collider.
        Set(storageObject.GetComponent<BoxCollider2D>(), "size", new Vector2(2, 2));
        GameObject storageUIObject = Obj("StorageUI", hud, 0, 0);
        GameObject storagePanel = Obj("StoragePanel", storageUIObject, 0, 0);
        Button[] productButtons = Enumerable.Range(0, 4).Select(i => Obj("ProductButton" + i, storagePanel, 0, 0, typeof(Button), typeof(TextMeshProUGUI)).GetComponent<Button>()).ToArray();
        Slider amountSlider = Obj("AmountSlider", storagePanel, 0, 0, typeof(Slider)).GetComponent<Slider>();
        // With minValue 1, taking from a non-empty entry never offers zero.
        Set(amountSlider, "minValue", 1f);
        Button takeButton = Obj("TakeButton", storagePanel, 0, 0, typeof(Button)).GetComponent<Button>();
        Button closeButton = Obj("CloseButton", storagePanel, 0, 0, typeof(Button)).GetComponent<Button>();
        storagePanel.SetActive(false);
        BoxStorageUI storageUI = Add<BoxStorageUI>(storageUIObject, "storagePanel", storagePanel, "productButtons", productButtons, "amountSlider", amountSlider, "takeButton", takeButton);
        // The starting stock is Vegetables 20, Fruits 15, Drinks 3 and Bakery 8. For example,
        // selecting button 2 caps the slider at min(3, MaxBoxPortability).
        List<ProductAmount> stock = new List<ProductAmount> { new ProductAmount(20, ProductType.Vegetables), new ProductAmount(15, ProductType.Fruits),
            new ProductAmount(3, ProductType.Drinks), new ProductAmount(8, ProductType.Bakery) };
        BoxStorage storage = Add<BoxStorage>(storageObject, "products", stock, "UI", storageUI, "boxPlayer", boxPlayer, "playerJob", jobStates,
            "CarryState", carry, "SelectedArrowPosition", ArrowPoint(storageObject));
        // BoxStorageUI and BoxStorage refer to each other, so storage can only be set here, after
        // BoxStorage exists.
        Set(storageUI, "storage", storage);
        for (int i = 0; i < productButtons.Length; i++)
            Set(productButtons[i], "onClick", On(storageUI, "SelectProduct", i));
        Set(takeButton, "onClick", On(storage, "GiveBoxToPlayer"));
        Set(closeButton, "onClick", On(panels, "CloseAllPanels"));

        // The till: buyers queue at Till; the belt and the code panel are screen objects far off.
        GameObject till = Obj("Till", null, 0, -7);
        GameObject tillScreen = Obj("TillScreen", null, 100, 0);
        GameObject belt = Obj("Belt", tillScreen, 0, 0);
        // Both scanners carry the CheckTrigger tag.
        GameObject beltScanner = Obj("BeltScanner", tillScreen, 4, 0, typeof(BoxCollider2D));
        beltScanner.tag = "CheckTrigger";
        Add<Image>(beltScanner, "sprite", Blank("Scanner"));
        GameObject codePanel = Obj("CodePanel", tillScreen, 0, 10);
        GameObject code = Obj("Code", codePanel, 0, 0, typeof(RectTransform), typeof(Image), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AudioSource));
        Set(code.transform, "sizeDelta", new Vector2(4, 4));
        Set(code.GetComponent<BoxCollider2D>(), "size", new Vector2(0.5f, 0.5f));
        Set(code.GetComponent<Rigidbody2D>(), "isKinematic", true);
        Set(code.GetComponent<Image>(), "sprite", Blank("Barcode"));
        GameObject codeScanner = Obj("CodeScanner", codePanel, 1.2f, 0, typeof(BoxCollider2D));
        codeScanner.tag = "CheckTrigger";
        Set(codeScanner.GetComponent<BoxCollider2D>(), "size", new Vector2(0.5f, 0.5f));
        Add<Image>(codeScanner, "sprite", Blank("CodeScanner"));
        codePanel.SetActive(false);
        ProductMover codeMove = Add<ProductMover>(code);
        ParticleSystem moneyParticle = Obj("MoneyParticle", tillScreen, 0, 5, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        GameObject product = Obj("Product", null, 0, 0, typeof(Image), typeof(Rigidbody2D), typeof(BoxCollider2D));
        Add<ProductInConveer>(product, "productImage", product.GetComponent<Image>());
        Engine.MakePrefab(product);
        // The belt transform serves as both spawn area and spawn position.
        Conveer conveer = Add<Conveer>(till, "ProductPrefab", product, "ProductSpawnArea", belt.transform, "SpawnPosition", belt.transform, "codeImg", code.GetComponent<Image>(),
            "codePanel", codePanel, "MoneyParticle", moneyParticle, "codeMove", codeMove, "money", money, "dirtCounter", dirtSpawner);
        Add<ProductCode>(code, "conveer", conveer, "codePanel", codePanel, "CheckingAU", code.GetComponent<AudioSource>(), "CheckClip", new AudioClip { name = "Beep" });
        GameObject desk = Obj("CashierDesk", null, 3, -7, typeof(BoxCollider2D));
        Add<SpriteRenderer>(desk, "sprite", Blank("CashierDesk"));
        CashierJobObject cashierJob = Add<CashierJobObject>(desk, "boxPlayerControl", boxPlayer, "jobStates", jobStates, "playerUI", playerUI,
            "CashierJobState", cashier, "NormalState", normal, "SelectedArrowPosition", ArrowPoint(desk));
        // On's trace here: leaveButton is an engine object, so EnterOnCashierJob gets no argument.
        // Then true is not an engine object, so it becomes SetActive's argument. The interaction
        // thus enters the job and shows the leave button.
        Set(cashierJob, "OnInterractEvent", On(cashierJob, "EnterOnCashierJob", leaveButton, "SetActive", true));
        Set(cashierJob, "OnLeaveEvent", On(leaveButton, "SetActive", false));
        Set(leaveButton.GetComponent<Button>(), "onClick", On(cashierJob, "LeaveCashierJob"));

        // Taxes.
        GameObject taxes = Obj("Taxes", null, 0, 0);
        TaxUI taxUI = Add<TaxUI>(taxes, "taxTexts", taxTexts);
        TaxContainer taxContainer = Add<TaxContainer>(taxes);
        // TaxManager pays from the same MoneyManager the till uses.
        TaxManager taxManager = Add<TaxManager>(taxes, "taxContainer", taxContainer, "taxUI", taxUI, "moneyManager", money);
        Add<TaxAdderObject>(Obj("RentAdder", taxes, 0, 0), "taxType", TaxType.Rent, "taxAddAmount", 50f, "taxActive", true);
        Add<TaxAdderObject>(Obj("ElectricityAdder", taxes, 0, 0), "taxType", TaxType.Electricity, "taxAddAmount", 30f, "taxActive", true);
        // The water adder sets no taxActive, so that field keeps the component's own default.
        Add<TaxAdderObject>(Obj("WaterAdder", taxes, 0, 0), "taxType", TaxType.Water, "taxAddAmount", 20f);
        for (int i = 0; i < taxTexts.Length; i++)
            Set(Obj("Pay" + (TaxType)i, hud, 0, 0, typeof(Button)).GetComponent<Button>(), "onClick", On(taxManager, "PayTax", i));

        // The clock and the end of the day.
        GameObject clock = Obj("GameTime", null, 0, 0);
        GameTime gameTime = clock.AddComponent<GameTime>();
        Time_end_day endDay = Add<Time_end_day>(clock, "Spawner", spawner, "gameTime", gameTime, "EndDayButton", endDayButton.gameObject,
            "EndDayText", endDayText, "endDayKey", "EndDay", "buyerInMarketKey", "BuyersInMarket", "dayIsNotOverKey", "DayIsNotOver");
        // At the day's end both spawners stop, the end-day panel opens and CheckButtonEnable runs,
        // in that order.
        Set(endDay, "EndDayEvent", On(spawner, "StopSpawning", dirtSpawner, "StopSpawning", endDayPanel, "SetActive", true, endDay, "CheckButtonEnable"));
        Set(gameTime, "time", 480, "timeSpeed", 5f, "dayStartTime", 480, "dayEndTime", 1200, "DayEnded", endDay,
            "UI", Add<GameTimeUI>(clock, "timeText", timeText, "dayText", dayText));
        // The day button opens the same panel and runs the same check, without stopping the
        // spawners.
        Set(dayButton, "onClick", On(endDayPanel, "SetActive", true, endDay, "CheckButtonEnable"));
        // The calls run in listed order: a new day starts, taxes add a day, both spawners restart,
        // the game is saved and then the panel is hidden.
        Set(endDayButton, "onClick", On(gameTime, "StartNewDay", taxManager, "AddTaxDay", spawner, "StartSpawning", dirtSpawner, "StartSpawning",
            save, "SaveGame", endDayPanel, "SetActive", false));

        // The market: four racks (the bakery opens at score 50) and a decoration; Market starts after the racks.
        GameObject market = Obj("Market", null, 0, 0);
        GameObject racks = Obj("Racks", market, 0, 0);
        Add<RackDataLoader>(racks);
        // Starting at 1 skips type 0, which has no products, so exactly four racks are made.
        for (int type = 1; type < infos.Length; type++)
        {
            // x = type × 4 − 10 gives −6, −2, 2 and 6 for types 1 to 4, all at y 6. Each rack is
            // named after its type, for example FruitsRack.
            GameObject rack = Obj(infos[type].ProductTypeName + "Rack", racks, type * 4 - 10, 6, typeof(BoxCollider2D), typeof(BoxCollider2D));
            Add<SpriteRenderer>(rack, "sprite", Blank("Rack"));
            // Every rack has its own child Path, 2 below the rack. Find by the name Path returns
            // only one of them.
            GameObject path = Obj("Path", rack, 0, -2);
            GameObject info = Obj("Info", rack, 0, 0, typeof(BoxCollider2D));
            Set(info.GetComponent<BoxCollider2D>(), "size", new Vector2(2, 2));
            Add<ProductsInRackInformation>(info, "productsInfo", productsInformation, "CanInterracting", false);
            // Types 1 to 3 start with 12 of a possible 20 products, while the bakery starts at 0.
            Add<RackProductsInfo>(rack, "productType", (ProductType)type, "productsInRack", type < 4 ? 12 : 0, "maxProductsInRack", 20, "productList", infos[type].Products);
            Add<RackUpgrade>(rack, "rackBuyed", type < 4);
            Add<Rack>(rack, "rackName", infos[type].ProductTypeName, "rackPath", path.transform, "neededScoreToUnlock", type < 4 ? 0 : 50, "NewRackNatification", newRack);
        }
        GameObject decorations = Obj("Decorations", market, 0, 0);
        Add<MarketDecoration>(Obj("Plant", decorations, -10, 0, typeof(SpriteRenderer)), "neededScoreToUnlock", 100);
        // Plant is the only child of Decorations, so GetChild(0) is its renderer.
        Set(decorations.transform.GetChild(0).GetComponent<SpriteRenderer>(), "sprite", Blank("Plant"));
        Add<Market>(market, "rackParent", racks.transform, "DecorationsParent", decorations.transform, "buyerSpawer", spawner);
    }

    /// <summary>
    /// Builds a buyer with a hidden Mood child at local (0, 1), three mood sprites and two step
    /// sounds, then makes it a prefab once every component is on it.
    /// </summary>
    private static GameObject Buyer(string name, bool tutorial)
    {
        GameObject buyer = Obj(name, null, 0, 0, typeof(AudioSource));
        Add<SpriteRenderer>(buyer, "sprite", Blank(name));
        GameObject mood = Obj("Mood", buyer, 0, 1, typeof(SpriteRenderer));
        mood.SetActive(false);
        Add<buyer>(buyer, "MentaiSprites", new[] { Blank("Calm"), Blank("Bored"), Blank("Angry") },
            "footStepsSounds", new[] { new AudioClip { name = "Step1" }, new AudioClip { name = "Step2" } }, "AU", buyer.GetComponent<AudioSource>());
        Add<BuyerWalk>(buyer, "speed", 3f, "isTutorial", tutorial);
        Engine.MakePrefab(buyer);
        return buyer;
    }

    /// <summary>
    /// Every call adds a new child named ArrowPoint, 1 above its target. Since the locker, storage
    /// and desk each get one, Find("ArrowPoint") returns only one of them.
    /// </summary>
    private static Transform ArrowPoint(GameObject target) => Obj("ArrowPoint", target, 0, 1).transform;

    /// <summary>
    /// The parent is typed as object, so anything other than a GameObject, including null, leaves
    /// the new object at the root. Position is local, with z set to 0.
    /// </summary>
    private static GameObject Obj(string name, object parent, float x, float y, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.SetParent(parent is GameObject p ? p.transform : null);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// Fields are applied right after AddComponent, in the pairs Set expects.
    /// </summary>
    private static T Add<T>(GameObject g, params object[] fields) where T : Component
    {
        T component = g.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    /// <summary>
    /// The arguments are read as name/value pairs. For example, ("a", 1, "b", 2) makes two
    /// Engine.Set calls. An odd-length list throws IndexOutOfRangeException on the last name, and a
    /// non-string name throws InvalidCastException.
    /// </summary>
    private static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            Engine.Set(target, (string)fields[i], fields[i + 1]);
    }

    /// <summary>
    /// The instance comes from ScriptableObject.CreateInstance, not from the new() constraint, and
    /// it is named before its fields are set.
    /// </summary>
    private static T Asset<T>(string name, params object[] fields) where T : ScriptableObject, new()
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        Set(asset, fields);
        return asset;
    }

    /// <summary>
    /// Each sprite carries only a name, which is what Show prints for images and sprites.
    /// </summary>
    private static Sprite Blank(string name) => new Sprite { name = name };

    private static TextMeshProUGUI Text(string name, GameObject parent) => Obj(name, parent, 0, 0, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

    /// <summary>
    /// Wraps the four permission flags into a named PlayerState asset.
    /// </summary>
    private static PlayerState State(string name, PlayerStateType type, bool move, bool carry, bool wash, bool cashbox) =>
        Asset<PlayerState>(name, "StateType", type, "CanMove", move, "CanCarry", carry, "CanWashing", wash, "CanCashboxWork", cashbox);

    private static Natification Note(string text) => Asset<Natification>(text, "NatificationText", text);

    // Persistent calls: a target, a method name and, if the next item is no engine object, its argument.
    private static UnityEvent On(params object[] calls)
    {
        UnityEvent unityEvent = new UnityEvent();
        // i advances by 2 per call, plus 1 more when a call used an argument.
        for (int i = 0; i < calls.Length; i += 2)
        {
            // Only a non-engine item third in line counts as an argument. So an engine object can
            // never be an argument, since it is taken as the next target. The last call in the
            // list gets no argument.
            bool hasArgument = i + 2 < calls.Length && !(calls[i + 2] is Object);
            unityEvent.AddPersistentCall((Object)calls[i], (string)calls[i + 1], hasArgument ? calls[i + 2] : null);
            if (hasArgument)
                i++;
        }
        return unityEvent;
    }

    /// <summary>
    /// An object by name, or PARENT/INDEX for a child made at run time (e.g. Belt/0).
    /// </summary>
    public static GameObject Find(string name)
    {
        // "Belt/0" splits into Belt and 0 and yields Belt's child 0. A name with a non-numeric
        // second part, or with more than one slash, is searched as a whole name instead.
        string[] parts = name.Split('/');
        if (parts.Length == 2 && int.TryParse(parts[1], out int index))
        {
            // The parent is found recursively, so a missing parent throws "no object named" before
            // the index check.
            Transform parent = Find(parts[0]).transform;
            if (index < 0 || index >= parent.childCount)
                throw new ArgumentException(parts[0] + " has no child " + index);
            return parent.GetChild(index).gameObject;
        }
        // Passing true includes inactive objects. With duplicate names, the first match in search
        // order is returned.
        return Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);
    }

    /// <summary>
    /// The screen: each active text, image, slider and button, and the sprites in the world.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        // Without the include-inactive flag only active objects are listed, and lines follow the
        // order the search returns.
        foreach (GameObject g in Object.FindObjectsOfType<GameObject>())
            foreach (Component c in g.GetComponents<Component>())
            {
                // Each component gives at most one line, but an object can give several. For
                // example, a storage product button lists both its text and its button.
                if (c is TextMeshProUGUI text)
                    screen.AppendLine($"text {g.name}: {text.text}");
                else if (c is Image image)
                    screen.AppendLine($"image {g.name} {g.transform.position}: {(image.sprite == null ? "-" : image.sprite.name)} {image.color}");
                else if (c is Slider slider)
                    screen.AppendLine($"slider {g.name}: {slider.value:0.##}/{slider.maxValue:0.##}");
                else if (c is Button button)
                    screen.AppendLine($"button {g.name}: {(button.interactable ? "on" : "off")}");
                else if (c is SpriteRenderer sprite && sprite.sprite != null)
                    screen.AppendLine($"sprite {g.name} {g.transform.position}: {sprite.sprite.name}");
            }
        return screen.ToString();
    }
}
