/*
 * Casts a ray 10 units straight down from this object every frame, limited to the layers in mask,
 * and sets isTouchingPark only while the first hit carries the "parkpoint" tag. The static
 * parking_script points at whichever instance ran Start last, and gear_change reads isTouchingPark
 * and yellow_circle through it.
 */
using UnityEngine;
public class PARKING : MonoBehaviour
{
    public RaycastHit hit;
    public Transform parkPOINT;
    public bool isTouchingPark;
    public GameObject yellow_circle;
    public GameObject green_circle;
    /// <summary>
    /// Shared handle; with several PARKING objects in the scene, the last one to run Start wins.
    /// </summary>
    public static PARKING parking_script;
    public LayerMask mask;

    public Material[] allMaterials;
    public Material parkingMaterial;

    // Use this for initialization
    void Start()
    {
        isTouchingPark = false;
        parking_script = this;
    }

    // Update is called once per frame
    void Update()
    {


        // The ray points along -transform.up, so it follows the object's own tilt rather than
        // world down. The hit is stored in the public hit field.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 10f, mask))
        {
            if (hit.collider.tag == "parkpoint")
            {

                isTouchingPark = true;

            }
            else
            {

                isTouchingPark = false;
            }
            print("touching false");
            print(hit.collider.name);

        }
        else
        {

            isTouchingPark = false;
            print("isTouchingPark false");
        }
        Debug.DrawRay(transform.position, -transform.up * 10, Color.green);
    }
}
