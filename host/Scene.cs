/*
 * Builds in code what scene and prefab assets would supply. registerPrefabs gives Engine.Prefab a
 * builder for every path the scripts load, and buildScene creates the named objects the scripts
 * look up. Small helpers (obj, sprite, box, particles) assemble objects. entity, item, monster and
 * rock layer on top of them so that every prefab body has the same shape: its class component, a
 * box collider standing on the ground, and a child named "Sprite". Load must run before any frame,
 * since it resets the engine and frames the scene build between BeginScene and EndScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Does the Unity editor's part: registers the prefabs under the paths the scripts load and builds
/// the game's scene, with the names the scripts look up. Art is the engine's blank placeholders.
/// </summary>
public static class Scene
{
    public const string graniteDepositPath = "Prefabs/Rocks/GraniteDeposit";
    public const string crystalDepositPath = "Prefabs/Rocks/CrystalDeposit";

    /// <summary>
    /// Empties the engine, registers the prefabs and builds the scene; Awake runs once it is all
    /// there.
    /// </summary>
    public static void Load()
    {
        // Prefabs are registered before the scene is built, so their paths already resolve while
        // the scene's objects are created.
        Engine.Reset();
        registerPrefabs();
        Engine.BeginScene();
        buildScene();
        Engine.EndScene();
    }

    static GameObject obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        // SetParent with worldPositionStays false keeps x, y and z as offsets from the parent
        // rather than world positions.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static SpriteRenderer sprite(GameObject g, string path)
    {
        SpriteRenderer s = g.AddComponent<SpriteRenderer>();
        // A null path leaves the renderer empty, as for the ItemSprite and DraggedItemSprite
        // children the game fills later.
        s.sprite = path == null ? null : Resources.Load<Sprite>(path);
        return s;
    }

    static BoxCollider box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.center = center;
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    static GameObject particles(string name, GameObject parent, float x = 0)
    {
        GameObject g = obj(name, parent, x);
        g.AddComponent<ParticleSystem>();
        return g;
    }

    /// <summary>
    /// An entity prefab: its class, a box standing on the ground and a child "Sprite".
    /// </summary>
    static T entity<T>(string path, float width = 1, float height = 1, bool trigger = false) where T : Component
    {
        // result is only set when the builder runs. Callers such as item use the returned
        // component at once, so they need Engine.Prefab to have run the builder by the time it
        // returns.
        T result = null;
        Engine.Prefab(path, () =>
        {
            // The object is named after the last path segment. For example,
            // "Prefabs/Rocks/GraniteDeposit" gives "GraniteDeposit" and the sprite path
            // "Sprites/GraniteDeposit".
            string name = path.Substring(path.LastIndexOf('/') + 1);
            GameObject g = obj(name);
            result = g.AddComponent<T>();
            // The centre sits at half the height, so the box spans y 0 to height and stands on the
            // ground. Width serves for both x and z. For example, TeslaTree, with height 3, gets a
            // centre of 1.5 and spans 0 to 3.
            box(g, new Vector3(0, height / 2, 0), new Vector3(width, height, width), trigger);
            sprite(obj("Sprite", g), "Sprites/" + name);
            return g;
        });
        return result;
    }

    static T item<T>(string path, Form form) where T : Item
    {
        T i = entity<T>(path);
        i.gameObject.AddComponent<Rigidbody>();
        // The item is tied to its form through the form's formId.
        i.itemType = form.formId;
        // The small item sprite is the same placeholder the child Sprite loaded.
        i.smallItemSprite = i.transform.Find("Sprite").GetComponent<SpriteRenderer>().sprite;
        return i;
    }

    /// <summary>
    /// A mob's "Attack" hitbox, off until an attack, with its effect.
    /// </summary>
    static void attack<T>(GameObject g) where T : Attack
    {
        GameObject a = obj("Attack", g);
        a.AddComponent<T>();
        // The hitbox is a 2 by 1 by 2 trigger centred one unit along x from the mob, and it starts
        // disabled.
        box(a, new Vector3(1, 0.5f, 0), new Vector3(2, 1, 2), true).enabled = false;
        particles("AttackEffect", a, 0.5f);
    }

    static void monster<T>(string path) where T : Monster
    {
        Engine.Prefab(path, () =>
        {
            GameObject g = entity<T>(path).gameObject;
            g.AddComponent<Rigidbody>();
            // Every monster registered here moves at 0.05.
            g.GetComponent<T>().movementSpeed = 0.05f;
            g.transform.Find("Sprite").gameObject.AddComponent<Animator>();
            // The exact type is compared, so only Warniak itself gets BiteAttack. WarniakSwarm and
            // the rest get a plain Attack.
            if (typeof(T) == typeof(Warniak)) attack<BiteAttack>(g);
            else attack<Attack>(g);
            GameObject senses = obj("Senses", g);
            senses.AddComponent<MonsterSenses>();
            // The Senses trigger is centred on the monster and reaches 8 units each way in x and
            // z.
            box(senses, Vector3.zero, new Vector3(16, 2, 16), true);
            particles("HitImpact", g);
            return g;
        });
    }

    static void rock<T>(string path) where T : HarvastableRock
    {
        Engine.Prefab(path, () =>
        {
            // Rocks are 2 wide and 1 high.
            GameObject g = entity<T>(path, 2).gameObject;
            particles("FragmentSystem", g);
            return g;
        });
    }

    static void registerPrefabs()
    {
        Engine.Prefab(Artificer.prefabPath, () =>
        {
            GameObject g = entity<Artificer>(Artificer.prefabPath).gameObject;
            g.AddComponent<Rigidbody>();
            g.transform.Find("Sprite").gameObject.AddComponent<Animator>();
            obj("Inventory", g).AddComponent<ArtificerInventory>();
            obj("QuickSlots", g).AddComponent<QuickSlots>();
            attack<Attack>(g);
            return g;
        });
        Engine.Prefab("Prefabs/UI/QuickSlot", () =>
        {
            GameObject g = obj("QuickSlot");
            sprite(g, "Sprites/UI/Inventories/QuickSlot");
            box(g, Vector3.zero, Vector3.one);
            g.AddComponent<QuickSlotUI>();
            sprite(obj("ItemSprite", g), null);
            return g;
        });

        // The plants are given trigger colliders rather than solid ones.
        entity<Snakeweed>(Snakeweed.prefabPath, 1, 1, true);
        entity<DottedAlgae>(DottedAlgae.prefabPath, 1, 1, true);
        entity<Laminar>(Laminar.prefabPath, 1, 1, true);
        entity<Bubblemuffin>(Bubblemuffin.prefabPath, 1, 1, true);
        Engine.Prefab(LivingBramble.prefabPath, () =>
        {
            GameObject g = entity<LivingBramble>(LivingBramble.prefabPath, 1.5f, 1, true).gameObject;
            float[] open = { 40, -40, 70 };
            // Branch1 to Branch3 are turned 40, -40 and 70 degrees about z.
            for (int i = 0; i < open.Length; i++) obj("Branch" + (i + 1), g).transform.localRotation = Quaternion.Euler(0, 0, open[i]);
            return g;
        });
        Engine.Prefab(TeslaTree.prefabPath, () =>
        {
            GameObject g = entity<TeslaTree>(TeslaTree.prefabPath, 1, 3).gameObject;
            GameObject field = particles("ShockField", g);
            // The shock field starts switched on. Its 6 by 2 by 6 trigger spans heights 0 to 2.
            field.AddComponent<ShockTreeField>().activated = true;
            box(field, new Vector3(0, 1, 0), new Vector3(6, 2, 6), true);
            return g;
        });

        item<Stone>(Stone.prefabPath, new Stone.StoneForm());
        item<WailwoodWood>(WailwoodWood.prefabPath, new WailwoodWood.WailwoodWoodForm());
        item<WailwoodBranch>(WailwoodBranch.prefabPath, new WailwoodBranch.WailwoodBranchForm());
        item<Clay>(Clay.prefabPath, new Clay.ClayForm());
        item<Crystal>(Crystal.prefabPath, new Crystal.CrystalForm());
        item<Paper>("Prefabs/Items/Resources/Paper", new Paper.PaperForm());
        item<Brick>("Prefabs/Items/Resources/Brick", new Brick.BrickForm());
        // The object is named after the path, not the class, so it becomes "CaneItem" and its
        // sprite is loaded from "Sprites/CaneItem".
        item<Cane>("Prefabs/Items/Resources/CaneItem", new Cane.CaneForm());
        item<StonePickaxe>(StonePickaxe.prefabPath, new StonePickaxe.StonePickaxeForm());
        item<StoneAxe>(StoneAxe.prefabPath, new StoneAxe.StoneAxeForm());
        Engine.Prefab(ThrowablePotion.prefabPath, () =>
        {
            GameObject g = item<ThrowablePotion>(ThrowablePotion.prefabPath, new ThrowablePotion.ThrowablePotionForm()).gameObject;
            // The potion's 3 by 1 by 3 splash trigger starts disabled.
            box(particles("PotionParticles", g), Vector3.zero, new Vector3(3, 1, 3), true).enabled = false;
            return g;
        });

        Engine.Prefab("Prefabs/Devices/CrashedShuttle", () =>
        {
            // The object is named CrashedShuttle, after its path.
            GameObject g = entity<Shuttle>("Prefabs/Devices/CrashedShuttle", 2).gameObject;
            obj("ShuttleInventory", g).AddComponent<ShuttleInventory>();
            return g;
        });
        entity<AlchemyCauldron>(AlchemyCauldron.prefabPath);
        // WoodenChest is registered under a WailwoodChest path, so that is its object and sprite
        // name.
        entity<WoodenChest>("Prefabs/Devices/WailwoodChest");
        entity<SimpleDesk>(SimpleDesk.prefabPath);
        // The shelter is 3 wide and 2 high.
        entity<WoodenShelter>("Prefabs/Buildings/WoodenShelter", 3, 2);

        rock<ClayDeposit>(ClayDeposit.prefabPath);
        rock<GraniteDeposit>(graniteDepositPath);
        rock<CrystalDeposit>(crystalDepositPath);

        monster<SkullMonkey>(SkullMonkey.prefabPath);
        monster<Warniak>(Warniak.prefabPath);
        monster<Centipede>("Prefabs/Monsters/Centipede");
        monster<WarniakSwarm>("Prefabs/Monsters/WarniakSwarm");
        // Corpses get the default 1 by 1 solid box.
        entity<OssimianBody>("Prefabs/Monsters/Corpses/OssimianCorpse");
        entity<WarniakCorpse>("Prefabs/Monsters/Corpses/WarniakCorpse");
    }

    static void buildScene()
    {
        GameObject main = obj("MainLoop");
        // MainLoop and Map share the one object named "MainLoop".
        main.AddComponent<MainLoop>();
        main.AddComponent<Map>();
        obj("WorldGenerator").AddComponent<WorldGenerator>();
        obj("Research").AddComponent<ResearchEngine>();
        obj("Interface").AddComponent<InterfaceEngine>();

        GameObject cam = obj("MainCamera", null, 0, 20, 0);
        // The tag is what lets Camera.main find this camera.
        cam.tag = "MainCamera";
        // A 90-degree turn about x makes the camera, 20 units up, look straight down on the ground
        // plane.
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraScript>();
        // The ground is 10 thick with its centre at y -5, so its top surface lies at y 0, where
        // entity boxes stand.
        box(obj("Ground"), new Vector3(0, -5, 0), new Vector3(100000, 10, 100000));
        obj("Directional", null, 0, 30, 0).AddComponent<Light>();
        obj("Sun", null, 0, -10, 200).AddComponent<Sun>().startDawn = true;

        buildCanvas();

        GameObject hand = obj("Hand", null, 0, 2, 0);
        // Setting the Hit trigger sends the hand's animator into HandHitting for 0.5 seconds.
        hand.AddComponent<Animator>().transitions["Hit"] = ("HandHitting", 0.5f);
        GameObject held = obj("ItemInHand", hand, 0.3f, 0, 0);
        held.AddComponent<ItemInHand>();
        sprite(held, null);
        // The waypoints step down a diagonal. Waypoint i sits at (0.1i, 1 - 0.1i), so 1 is at
        // (0.1, 0.9) and 8 is at (0.8, 0.2).
        for (int i = 1; i <= 8; i++) obj("AnimationWaypoint" + i, hand, 0.1f * i, 1 - 0.1f * i, 0);

        buildTrailerPieces();
    }

    static void buildCanvas()
    {
        // The canvas is placed 1000 units up, away from the world objects.
        GameObject canvas = obj("Canvas", null, 0, 1000, 0);
        canvas.AddComponent<Canvas>().scaleFactor = 1;

        GameObject dragged = obj("DraggedItem", canvas);
        dragged.AddComponent<DraggedItem>();
        sprite(obj("DraggedItemSprite", dragged), null);
        obj("DraggedStackText", dragged).AddComponent<Text>();

        // The message bar sits 400 units below the canvas centre.
        GameObject bar = obj("MessageBar", canvas, 0, -400, 0);
        bar.AddComponent<MessageBar>();
        sprite(obj("MessageBackground", bar), "Sprites/UI/MessageBackground");
        obj("PrimaryText", bar).AddComponent<Text>();

        GameObject status = obj("StatusBar", canvas);
        status.AddComponent<StatusBar>();
        sprite(status, "Sprites/UI/Status/StatusBar");
        obj("HealthBar", status);
        obj("SanityBar", status);

        GameObject research = obj("ResearchUI", canvas);
        research.AddComponent<ResearchUI>();
        GameObject background = obj("Background", research);
        // The research background's sprite, collider and script all start disabled.
        sprite(background, "Sprites/UI/Research/ResearchBackground").enabled = false;
        box(background, Vector3.zero, Vector3.one).enabled = false;
        background.AddComponent<ResearchBackground>().enabled = false;
        obj("Bookmarks", research);
        obj("ResearchIcons", research);

        GameObject crafting = obj("ShuttleCraftingUI", canvas);
        crafting.AddComponent<ShuttleCraftingUI>();
        GameObject result = obj("ResultSlot", crafting);
        // onlyTakeable is set on the result slot.
        result.AddComponent<ItemSlotUI>().onlyTakeable = true;
        sprite(result, "Sprites/UI/Inventories/BackpackSlot");
        box(result, Vector3.zero, Vector3.one);
        sprite(obj("ItemSprite", result), null);
        obj("CraftingTitle", crafting).AddComponent<Text>();
        int[] dirs = { -1, 1 };
        foreach (int dir in dirs)
        {
            // Dir -1 gives ArrowLeft at x -60, and dir 1 gives ArrowRight at x 60. Each arrow's
            // RecipeCycler keeps its dir.
            GameObject arrow = obj(dir < 0 ? "ArrowLeft" : "ArrowRight", crafting, 60 * dir, 0, 0);
            arrow.AddComponent<RecipeCycler>().dir = dir;
            box(arrow, Vector3.zero, Vector3.one);
        }
        GameObject craft = obj("CraftButton", crafting, 0, -60, 0);
        craft.AddComponent<CraftButton>();
        box(craft, Vector3.zero, Vector3.one);
        // Every child of the crafting UI is built first and then deactivated.
        foreach (Transform child in crafting.transform) child.gameObject.SetActive(false);

        GameObject alchemy = obj("AlchemyUI", canvas);
        alchemy.AddComponent<AlchemyUI>();
        GameObject cauldron = obj("Cauldron", alchemy);
        // The cauldron's sprite and collider start disabled, as does the Liquid sprite below.
        sprite(cauldron, "Sprites/UI/Alchemy/Cauldron").enabled = false;
        box(cauldron, Vector3.zero, Vector3.one).enabled = false;
        cauldron.AddComponent<AlchemyCauldronUI>();
        sprite(obj("Liquid", cauldron), "Sprites/UI/Alchemy/Liquid").enabled = false;
    }

    /// <summary>
    /// The pieces of the trailer scenes, far from the player's areas.
    /// </summary>
    static void buildTrailerPieces()
    {
        GameObject piq = obj("Piq", null, 0, 0, -400);
        Piq p = piq.AddComponent<Piq>();
        p.movementSpeed = 0.05f;
        // Piq is placed at z -400, and its target is 6 units along x from it.
        p.walkTo = obj("PiqTarget", null, 6, 0, -400);
        GameObject piqSprite = obj("Sprite", piq);
        sprite(piqSprite, "Sprites/Monsters/Piq/Piq");
        piqSprite.AddComponent<Animator>();
        // The mutated look starts with alpha 0, fully transparent.
        sprite(obj("PiqAfterMutation", piq), "Sprites/Monsters/Piq/PiqMutated").color = new Color(1, 1, 1, 0);
        particles("MagicParticles", piq);
        sprite(obj("FullFlask", null, 8, 0, -400), "Sprites/Trailer/FullFlask");
        // Both flasks share one spot. Only the full one starts visible.
        sprite(obj("EmptyFlask", null, 8, 0, -400), "Sprites/Trailer/EmptyFlask").enabled = false;

        obj("Table", null, 0, 0, -500).AddComponent<TableScript>();
        for (int i = 1; i <= 4; i++)
        {
            // The four cards lie at x 3, 6, 9 and 12, along z -500.
            GameObject card = obj("Card" + i, null, 3 * i, 0, -500);
            card.AddComponent<ReverseScript>();
            sprite(card, "Sprites/Trailer/wakeupscene/research/CartBack");
            box(card, Vector3.zero, Vector3.one);
            sprite(obj("CartTypeA", card), null);
        }

        // This camera is not tagged MainCamera, so Camera.main still returns the top-down camera.
        GameObject explosion = obj("ExplosionCamera", null, 10, 10, -30);
        explosion.AddComponent<Camera>();
        explosion.AddComponent<ExplosionCamera>();
        explosion.AddComponent<Twirl>();
        explosion.AddComponent<Vortex>();
    }
}
