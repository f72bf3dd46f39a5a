/*
 * The snakeweed plant. Its nested form describes the plant and, when cast, instantiates the prefab
 * and links form and instance both ways. Researching it runs the base plant research, shows a
 * message and grants 2 Biology points. Start widens the sprite renderer's bounds to ±1000 on every
 * axis.
 */
using UnityEngine;

public class Snakeweed : Plant
{
    public static string prefabPath = "Prefabs/Plants/SnakeWeed";
    public class SnakeWeedForm : Form
    {
        public SnakeWeedForm()
        {
            formId = "snakeweed";
            type = Form.EntityType.Plant;
        }

        public override GameObject castForm()
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<Snakeweed>().linkedForm = this;

            return go;
        }
    }

    public override void researchEntity()
    {
        base.researchEntity();
        MainLoop.showMessage("You've researched Snakeweed!");
        // The key is the enum name "Biology", the same string ResearchEngine.researchColors uses.
        MainLoop.a.grantResearchPoints(ResearchEngine.ResearchPoints.Biology.ToString(), 2);
    }

    public override void Start()
    {

        base.Start();
        SpriteRenderer sprite = transform.Find("Sprite").GetComponent<SpriteRenderer>();
        sprite.sprite.bounds.SetMinMax(Vector3.one * -1000, Vector3.one * 1000);
        // Bounds is a struct, so the renderer's copy is changed and then set back.
        Bounds bounds = sprite.bounds;
        bounds.SetMinMax(Vector3.one * -1000, Vector3.one * 1000);
        // Assigning the oversized bounds back to the renderer keeps it inside the camera's culling
        // volume wherever the view is.
        sprite.bounds = bounds;

    }

    public override void Update()
    {
        base.Update();

    }
    public override void linkForm()
    {
        linkedForm = new SnakeWeedForm();
    }


}
