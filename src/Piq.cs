/*
 * A scripted creature that walks to walkTo, drinks from the scene object named FullFlask, and then
 * transforms. Until it is within 2 units, it calls MoveTo every frame. On arrival it parents the
 * flask to itself and plays the drinking animation for just over 2 seconds. It then swaps the
 * flask sprites, starts the particles and sets beginChange; from then on, each frame fades Sprite
 * out and PiqAfterMutation in.
 */
using UnityEngine;

public class Piq : PassiveMob {
    private Sprite drinking;

    public GameObject walkTo;

    public float drinkTime = 0;

    public bool walked;
    private bool beginChange;

    public override void Start() {
        drinking = Resources.Load<Sprite>("Sprites/Monsters/Piq/PiqDrinking");
    }

    public override void Update() {
        // Changes alpha by 0.1 each frame, so the fade ends after about 10 frames, and the growth
        // with it.
        if (beginChange) {
            SpriteRenderer after = transform.Find("PiqAfterMutation").GetComponent<SpriteRenderer>();
            SpriteRenderer sprite = transform.Find("Sprite").GetComponent<SpriteRenderer>();
            Color c = after.color;
            Color cb = sprite.color;
            c.a += 0.1f;
            cb.a -= 0.1f;
            sprite.color = cb;
            after.color = c;
            if (c.a <= 1) after.transform.localScale = after.transform.localScale + new Vector3(0.01f, 0.01f, 0.01f);
            
        }
        // Once walked is set it stays in the drink branch even if the creature drifts away.
        // Arrives where MoveTo stops, within 2 units.
        if ((walkTo.transform.position - transform.position).magnitude <= 2 || walked) {
            if (!beginChange) {
                walked = true;
                transform.Find("Sprite").GetComponent<Animator>().SetFloat("WalkingSpeed", 0);
                transform.Find("Sprite").GetComponent<Animator>().SetBool("Drinking", true);
                // Runs every frame while drinking, holding the flask at a fixed local offset and
                // world rotation.
                GameObject.Find("FullFlask").transform.SetParent(transform);
                GameObject.Find("FullFlask").transform.localPosition = new Vector3(0.6f, 0f, 1.5f);
                GameObject.Find("FullFlask").transform.rotation = Quaternion.Euler(90, -110, 0);
                // drinkTime grows only in the else branch, so the swap happens on the first frame
                // after it passes 2 seconds.
                if (drinkTime > 2) {
                    GameObject.Find("EmptyFlask").GetComponent<SpriteRenderer>().enabled = true;
                    GameObject.Find("FullFlask").GetComponent<SpriteRenderer>().enabled = false;
                    transform.Find("Sprite").GetComponent<Animator>().SetBool("Drinking", false);
                    beginChange = true;
                    transform.Find("MagicParticles").GetComponent<ParticleSystem>().Play();
                } else {
                    drinkTime += Time.deltaTime;
                }
            }
        } else {
            if (!beginChange) {
                MoveTo(walkTo.transform.position);
                // Mob.MoveTo sets the MoveSpeed parameter; this sets a separate WalkingSpeed
                // parameter.
                transform.Find("Sprite").GetComponent<Animator>().SetFloat("WalkingSpeed", 0.1f);
            }
        }
    }

    
}
