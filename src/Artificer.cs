/*
 * Drives the player-controlled Artificer, a mob whose form can be rebuilt from a prefab. Update
 * reads the keyboard axes and action keys each frame, and FixedUpdate moves the character.
 * Movement comes either from those axes or from an automatic walk toward a chosen item, which ends
 * in a pickup. Any axis input cancels the automatic walk through breakMovement, which clears all
 * three auto-movement fields together. The class also gathers items from the backpack and quick
 * slots for inventory checks, keeps a running total of research points per kind, and sends the
 * player back to a fixed spot on death.
 */
using System.Collections.Generic;
using UnityEngine;

public class Artificer : Mob
{
    public static string prefabPath = "Prefabs/Characters/Artificer";

    /// <summary>
    /// Rebuilds the Artificer from its prefab and links the new instance and this form to each
    /// other, in both directions.
    /// </summary>
    public class ArtificerForm : Form
    {
        public ArtificerForm()
        {
            formId = "artificer";
            type = EntityType.Mob;
        }

        public override GameObject castForm()
        {
            GameObject o = GameObject.Instantiate((GameObject)Resources.Load(prefabPath));
            this.linkedObject = o;
            o.GetComponent<Artificer>().linkedForm = this;
            return o;
        }
    }

    /// <summary>
    /// Raw axis values from the latest Update, each in the range -1 to 1, consumed by
    /// handlePlayerMovement during FixedUpdate.
    /// </summary>
    private float horDir;
    private float verDir;

    public float sp = 10.0f;
    public float maxsp = 10.0f;
    /// <summary>
    /// Distance limit for inRange; the test is strict, so an object exactly 4 units away is out of
    /// range.
    /// </summary>
    public float reachRange = 4.0f;

    public float handToHandCooldown = 2.0f;

    /// <summary>
    /// When true, FixedUpdate walks toward movingDestination instead of following the axes.
    /// goAndPickUp sets it and breakMovement clears it.
    /// </summary>
    private bool autoMovement;
    public QuickSlots qsInv; //Quickslots
    public ArtificerInventory bpInv; //Backpack inventory

    private SpriteRenderer s;
    private Animator a;

    public Vector3 movingDestination;

    public bool pickUpAfterMovement;
    public Item ItemToPickUp;

    public Item draggedItem;

    public Item activeItem;

    public List<string> researchedItems;

    public Dictionary<string, int> researchPoints;

    public int ouchindex;

    // Use this for initialization
    public override void Start()
    {

        // The base setup runs first, then movementSpeed is overwritten with this class's fixed
        // speed.
        base.Start();

        this.movementSpeed = calculateSpeed();
        s = transform.Find("Sprite").GetComponent<SpriteRenderer>();
        a = transform.Find("Sprite").GetComponent<Animator>();

        // The research collections have no initializer, so they exist only after Start.
        // grantResearchPoints depends on this.
        researchedItems = new List<string>();
        researchPoints = new Dictionary<string, int>();

        bpInv = transform.Find("Inventory").GetComponent<ArtificerInventory>();
        qsInv = transform.Find("QuickSlots").GetComponent<QuickSlots>();


        af = Affiliation.Humans;
    }

    public bool hasAtLeastOneFreeSlot()
    {
        // A single free slot in either container is enough, so this returns false only when both
        // are full.
        if (!qsInv.isFull() || !bpInv.isFull())
        {
            return true;
        }
        return false;
    }

    public bool inRange(GameObject g)
    {
        float d = (g.transform.position - this.transform.position).magnitude;
        if (d < reachRange)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// His form goes with him from area to area, like every entity's.
    /// </summary>
    public override void linkForm()
    {
        linkedForm = new ArtificerForm();
    }

    public override float calculateSpeed()
    {
        return 0.1f;
    }

    void FixedUpdate()
    {
        if (!autoMovement)
        {
            this.handlePlayerMovement();

        }
        else
        {
            this.handleAutoMovement();
        }
    }

    /// <summary>
    /// Mirrors the attack effect's local position and scale, and the attack collider's centre, onto
    /// the side given by dir. Taking the absolute value before applying the sign means a repeated
    /// call with the same sign changes nothing.
    /// </summary>
    public override void flipMob(float dir)
    {
        base.flipMob(dir);

        // A zero direction still reaches the base flip, but it leaves the attack parts where they
        // are.
        if (dir == 0)
        {
            return;
        }

        Vector3 v = this.gameObject.transform.Find("Attack").Find("AttackEffect").localPosition;
        v.x = Mathf.Abs(v.x) * Mathf.Sign(dir);

        this.gameObject.transform.Find("Attack").Find("AttackEffect").localPosition = v;


        var scal = this.gameObject.transform.Find("Attack").Find("AttackEffect").localScale;
        scal.x = Mathf.Abs(scal.x) * Mathf.Sign(dir);

        this.gameObject.transform.Find("Attack").Find("AttackEffect").localScale = scal;

        var cv = transform.Find("Attack").GetComponent<BoxCollider>().center;
        cv.x = Mathf.Abs(cv.x) * Mathf.Sign(dir);
        transform.Find("Attack").GetComponent<BoxCollider>().center = cv;
    }

    private void handleAutoMovement()
    {
        // The destination was captured when goAndPickUp ran, so an item that moves afterwards is
        // not followed.
        this.MoveTo(this.movingDestination);
        if (this.pickUpAfterMovement)
        {
            // When carrying out a pickup, the stopping distance is the item's own pickUpDistance.
            // A plain walk stops within 0.2 units instead.
            if (MathHelp.Distance(this.transform.position, movingDestination) < ItemToPickUp.pickUpDistance)
            {

                this.ItemToPickUp.TryToPickUpObject(this);

                breakMovement();
                return;

            }
        }
        else
        {
            if (MathHelp.Distance(this.transform.position, movingDestination) < 0.2f)
            {
                breakMovement();
                return;
            }
        }

    }

    public float lastHorDir = 0.0f;

    private void handlePlayerMovement()
    {

        float h = horDir; //Axis input
        float v = verDir;

        //Force actual flipping in game world
        if (Mathf.Sign(lastHorDir) != Mathf.Sign(horDir) || lastHorDir == 0 && horDir != 0)
        {
            flipMob(horDir);
        }

        lastHorDir = horDir;

        // The signed axes are normalized and then scaled, so the step length never depends on how
        // far a stick is pushed. At a speed of 0.1, a diagonal moves 0.1 along both x and z, and a
        // straight move goes 0.1414 along one axis.
        Vector3 tv = new Vector3(MathHelp.Sign(h), 0f, MathHelp.Sign(v)).normalized * MathHelp.SquareRootOfTwo * this.movementSpeed;

        a.SetFloat("MoveSpeed", tv.magnitude);

        this.transform.position += tv;

    }


    /// <summary>
    /// Checks only direct children, by exact name, and returns the first match, or null when there
    /// is none.
    /// </summary>
    public ArtificerInventory getInventory()
    {
        foreach (Transform t in this.transform)
        {
            if (t.gameObject.name == "Inventory")
            {
                return t.gameObject.GetComponent<ArtificerInventory>();
            }
        }

        return null;
    }

    public QuickSlots getQuickSlots()
    {
        foreach (Transform t in this.transform)
        {
            if (t.gameObject.name == "QuickSlots")
            {
                return t.gameObject.GetComponent<QuickSlots>();
            }
        }

        return null;
    }

    public void showInventory()
    {
        bpInv.DisplayInventory(true);
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();

        this.getAxisInput();
    }

    public void goAndPickUp(Item item)
    {
        this.autoMovement = true;
        this.pickUpAfterMovement = true;
        this.ItemToPickUp = item;

        this.movingDestination = item.transform.position;
    }


    private void getAxisInput()
    {

        horDir = Input.GetAxis("Horizontal");
        verDir = Input.GetAxis("Vertical");

        // Any manual input takes control back and cancels a pending walk or pickup.
        if (horDir != 0 || verDir != 0)
        {
            this.breakMovement();
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            this.playAttackAnimation();
        }

        if (Input.GetKey(KeyCode.X))
        {
            ZoomOut();
        }
        if (Input.GetKey(KeyCode.C))
        {
            ZoomIn();
        }


    }

    private void ZoomIn()
    {
        GameObject.Find("MainCamera").transform.position += new Vector3(0, -0.1f, 0);
    }

    private void ZoomOut()
    {
        // Subtracting a negative y offset moves the camera up by 0.1 per frame while X is held,
        // and ZoomIn moves it down by the same amount.
        GameObject.Find("MainCamera").transform.position -= new Vector3(0, -0.1f, 0);
    }

    Sprite lastSprite;

    private void playAttackAnimation()
    {
        transform.Find("Sprite").GetComponent<Animator>().SetTrigger("Attack");
    }

    private void placeBuilding()
    {
        GameObject o = new GameObject();

        o.transform.position = this.transform.position + new Vector3(1, 0, 2);

        o.AddComponent<SpriteRenderer>();

        List<Sprite> sprites = new List<Sprite>();

        sprites.Add(Resources.Load<Sprite>("Sprites/Devices/oven"));
        sprites.Add(Resources.Load<Sprite>("Sprites/Devices/Forge"));
        sprites.Add(Resources.Load<Sprite>("Sprites/Devices/Lab"));

        for (int i = 1; i <= 10; i++)
        {
            sprites.Add(Resources.Load<Sprite>("Sprites/Trailer/devices/machine" + i.ToString()));

        }


        // There are 13 candidates: three device sprites and machine1 to machine10. The loop
        // redraws until the pick differs from the previous call's sprite, so the same sprite never
        // appears twice in a row.
        Sprite sp = sprites[UnityEngine.Random.Range(0, sprites.Count)];

        while (sp == lastSprite)
        {
            sp = sprites[UnityEngine.Random.Range(0, sprites.Count)];
        }
        lastSprite = sp;

        o.GetComponent<SpriteRenderer>().sprite = sp;

        o.AddComponent<FadeIn>();

        // Rotates the new object 90 degrees about x, to match the x/z plane in which the character
        // moves.
        o.transform.Rotate(90, 0, 0);
    }

    private void breakMovement()
    {
        this.autoMovement = false;
        this.ItemToPickUp = null;
        this.pickUpAfterMovement = false;
    }

    public void grantResearchPoints(string s, int v)
    {

        // Adds to an existing total or starts a new one. For example, granting 5 and then 3 of the
        // same kind leaves 8.
        if (researchPoints.ContainsKey(s))
        {
            researchPoints[s] = researchPoints[s] + v;
        } else
        {
            researchPoints[s] = v;
        }

        Color c = MainLoop.researchEngine.researchColors[s];
        // ToHtmlStringRGB returns six hex digits without a leading '#', which is why the markup
        // adds it. The message shows only this grant's amount, not the new total.
        string htmlC = ColorUtility.ToHtmlStringRGB(c);

        string msgStr = "Gained <color=#" + htmlC + ">" + v + " " + s + " </color>research points!";

        MainLoop.showMessage(msgStr);

    }


    public List<Item> getAllItems()
    {
        // Backpack items come first, then quick-slot items, then worn items.
        List<Item> actorItems = new List<Item>();
        addItemsFromBackpack(actorItems);
        addItemsFromQuickSlot(actorItems);
        addWornItems(actorItems);
        return actorItems;
    }

    /// <summary>
    /// True when he carries Paper to write on.
    /// </summary>
    public bool checkInventoryForWritingImplements()
    {
        foreach (Item i in getAllItems())
        {
            // The `is` test also accepts any subclass of Paper.
            if (i is Paper)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when none of his items is a scroll of r, that is has r's researchName as itemType.
    /// </summary>
    public bool doesNotHaveResearchScroll(ResearchItem r)
    {
        foreach (Item i in getAllItems())
        {
            if (i.itemType == r.researchName)
            {
                return false;
            }
        }
        return true;
    }

    private void addWornItems(List<Item> returnList)
    {

    }

    private void addItemsFromQuickSlot(List<Item> returnList)
    {
        returnList.AddRange(qsInv.allItems);
    }

    private void addItemsFromBackpack(List<Item> returnList)
    {

        returnList.AddRange(bpInv.allItems);

    }
    
    public override void onDeath()
    {
        // Respawns at a fixed position with hp reset to 10.
        this.transform.position = new Vector3(-37.19f, 0.3f, 0f);
        hp = 10.0f;
    }
    
    public override void die()
    {
        base.die();
    }

}
