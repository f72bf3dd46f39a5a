using UnityEngine;

/// <summary>
/// Potion that flies toward a clicked ground point and shatters when it hits the ground.
/// </summary>
public class ThrowablePotion : Item
{
    public static string prefabPath = "Prefabs/Items/ThrowablePotion";
    public bool flying = false;
    public float zSpeed;

    public class ThrowablePotionForm : Form
    {
        public ThrowablePotionForm()
        {
            formId = "throwablePotion";

            type = EntityType.Item;
        }

        /// <summary>
        /// Instantiates the prefab and links the form and object both ways.
        /// </summary>
        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<ThrowablePotion>().linkedForm = this;
            return go;
        }
    }

    public override void linkForm()
    {
        linkedForm = new ThrowablePotionForm();
    }

    public void OnCollisionEnter(Collision collision)
    {
        // The flying check makes a landing shatter the potion only once.
        if(collision.gameObject.name == "Ground" && flying)
        {
            flying = false;
            shatterPotion();
        }
    }

    public virtual void shatterPotion()
    {
        transform.Find("PotionParticles").GetComponent<ParticleSystem>().Play();
        // The particle child's box collider is enabled only on shatter, so the area effect starts
        // at impact.
        transform.Find("PotionParticles").GetComponent<BoxCollider>().enabled = true;
        
        transform.Find("Sprite").GetComponent<SpriteRenderer>().enabled = false;
     
    }

    public override void Update()
    {
        base.Update();
        if (flying) {
            // Extra constant force along z each physics-frame Update while in the air.
            GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, zSpeed));
        }
    }

    public override void activeItemLeftClicked(RaycastHit[] r)
    {
        base.activeItemLeftClicked(r);

        foreach(RaycastHit hit in r)
        {
            // Throws only when the ray hit nothing but the ground.
            if(hit.collider.name == "Ground" && r.Length == 1) {
                flying = true;
                enableItem();
                transform.SetParent(null);
                // Detaches the potion from its slot and inventory so it no longer counts as
                // stored.
                if(inSlot != null)
                {
                    insideInventory.allItems.Remove(this);
                    inSlot.i = null;
                    inSlot.clearItemSprite();
                    insideInventory.changeInventoryState();
                    inSlot = null;
                    insideInventory = null;
                }

                float r_ = 5f;
                float launchHeight = 1;
                
                transform.position += new Vector3(2, launchHeight, 3);
                float gravity = -Physics.gravity.y;      

                // Time to rise at r_ and fall back past the launch height to the ground: with r_ 5
                // and launch height 1, about 1.19 s. It sizes the velocities.
                var flytime = (r_ + Mathf.Sqrt(r_ * r_ + (2 * gravity * launchHeight))) / gravity;

                Vector3 intersect = hit.point;
                intersect.y = transform.position.y;
                float fw = 5f;

                // Forward push fw is also added to velocity; zSpeed pulls it back over the flight
                // time, so the arc lands with no net push.
                zSpeed = -2 * fw / flytime;

                float dist = (transform.position - intersect).magnitude;

                // Points from the potion toward the hit point, scaled below by distance over flight
                // time.
                Vector3 normal = (intersect - transform.position).normalized;

                float totalVel = dist / (flytime);

                normal *= totalVel;

                GetComponent<Rigidbody>().velocity = normal + new Vector3(0, r_, fw);

            }

        }

    }
}
