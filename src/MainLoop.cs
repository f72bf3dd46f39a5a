/*
 * Boots the scene and holds game-wide state that other classes reach as static fields: the
 * protagonist in a, the map, form library, research engine, faction matrix, message bar, font and
 * research cursor. Awake sets up the cursor and form library, then the Map component and its area
 * dictionary, then the world generator and research objects. Next it finds or creates the
 * protagonist, and only then generates or loads the world. Start then caps the frame rate, looks
 * up the protagonist again along with the optional message bar, and builds the faction matrix.
 */
using UnityEngine;




public class MainLoop : MonoBehaviour {

    public static Artificer a = null;

    WorldGenerator wg;
    public static Map m;
    public static ResearchEngine researchEngine;
    public static Texture2D researchCursor;
    public static FormLibrary f;
    public static FactionMatrix fm;
    public static MessageBar msg;

    public static bool mouseHoverOnResearch;
    public static Font font;

    public static void showMessage(string m)
    {
        if (msg != null) msg.showMessage(m);
    }

    public void generateBatchTestOfObjects()
    {
        GameObject go = Resources.Load<GameObject>("Prefabs/Plants/SnakeWeed");

        // Places 80 by 80, so 6400, SnakeWeed copies on a one-unit grid from (0,0) to (79,79),
        // just below y 0.
        for (int iter = 0; iter < 80; iter++)
        {
            for(int iter2 = 0; iter2 < 80; iter2++)
            {
                GameObject instance = Instantiate(go);
                instance.transform.position = new Vector3(iter * 1, -0.09f, iter2*1);
            }
        }
    }

    internal static void changeCursorToDefault()
    {
        // A null texture restores the system cursor.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public void testWorldGeneration()
    {
        GameObject snakeWeed = Resources.Load<GameObject>("Prefabs/Plants/SnakeWeed");
        GameObject teslaTree = Resources.Load<GameObject>("Prefabs/Trees/TeslaTree");
        GameObject dottedAlgae = Resources.Load<GameObject>("Prefabs/Plants/DottedAlgae");
        GameObject laminar = Resources.Load<GameObject>("Prefabs/Plants/Laminar");
        GameObject bubbleMuffin = Resources.Load<GameObject>("Prefabs/Plants/BubbleMuffin");
        // Each of the 120 passes places one of each of the five prefabs, 600 objects in all, at a
        // random x from -40 to 40 and z from -20 to 20.
        for (int iter = 0; iter < 120; iter++)
        {
            GameObject go = Instantiate(snakeWeed);
            go.transform.position = new Vector3(Random.Range(-40f, 40f), 0, Random.Range(-20f, 20f));
            GameObject go2 = Instantiate(teslaTree);
            go2.transform.position = new Vector3(Random.Range(-40f, 40f), 0, Random.Range(-20f, 20f));
            GameObject go3 = Instantiate(dottedAlgae);
            go3.transform.position = new Vector3(Random.Range(-40f, 40f), 0, Random.Range(-20f, 20f));
            GameObject go4 = Instantiate(laminar);
            go4.transform.position = new Vector3(Random.Range(-40f, 40f), 0, Random.Range(-20f, 20f));
            GameObject go5 = Instantiate(bubbleMuffin);
            go5.transform.position = new Vector3(Random.Range(-40f, 40f), 0, Random.Range(-20f, 20f));
        }
    }

    public static void changeCursorToResearch()
    {
        // A zero hotspot puts the click point at the image's top-left corner.
        Cursor.SetCursor(researchCursor, Vector2.zero, CursorMode.Auto);
    }


    void Awake () {
        researchCursor = Resources.Load<Texture2D>("Sprites/UI/Cursors/magicon");
        f = new FormLibrary();
        m = GetComponent<Map>();
        // Map.loadAreasOnChange indexes this dictionary, so it has to exist before the map loads
        // any area.
        m.initAreaDict();
        wg = GameObject.Find("WorldGenerator").GetComponent<WorldGenerator>();
        researchEngine = GameObject.Find("Research").GetComponent<ResearchEngine>();
        font = Resources.Load<Font>("Fonts/MorrisRoman-Black");
        // A protagonist already in the scene is reused; otherwise one is created, and either way
        // this happens before createWorld runs.
        if (GameObject.Find("Artificer") == null)
        {
            createProtagonist();
        } else
        {
            a = GameObject.Find("Artificer").GetComponent<Artificer>();
        }
        createWorld();

    }



    void createWorld()
    {
        // A loaded game is signalled only by the presence of an object named GameLoadData.
        if (isGameLoaded())
        {
            wg.loadWorld();
        } else
        {
            wg.createNewWorld();
        }
    }

    void loadWorld()
    {

    }

    void createProtagonist()
    {
        if (isGameLoaded())
        {
            // loadProtagonist only writes a log line, so on this path a stays unset until Start
            // looks up the object by name.
            loadProtagonist();
        } else
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/Characters/Artificer"));
            // The rest of the code finds him, and matches him, by this name.
            go.name = "Artificer";
            a = go.GetComponent<Artificer>();
           
        }
    }

    void loadProtagonist()
    {
        Debug.Log("Tried to load protagonist...");
    }

    bool isGameLoaded()
    {
        if(GameObject.Find("GameLoadData") != null)
        {
            return true;
        } else
        {
            return false;
        }
    }



    // Use this for initialization
    void Start () {
        Application.targetFrameRate = 60;
        a = GameObject.Find("Artificer").GetComponent<Artificer>();
        // The message bar is optional; without it msg stays null and showMessage shows nothing.
        if (GameObject.Find("MessageBar") != null)
        {
            msg = GameObject.Find("MessageBar").GetComponent<MessageBar>();
        }
        fm = new FactionMatrix();


    }
	
	// Update is called once per frame
	void Update () {
	}
}
