/*
 * Removes the whole hierarchy this object belongs to once it reaches a parking point, whether
 * detected by a one-unit downward ray or by entering a trigger tagged "parkpoint".
 */
using UnityEngine;

public class checkParking : MonoBehaviour {
	RaycastHit hit;
    public LayerMask mask;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = new Ray (transform.position,-transform.up);
        if (Physics.Raycast(ray, out hit, 1,mask)) {
            if (hit.transform.tag == "parkpoint") {
                // Destroying transform.root takes out the top-level object and all its children,
                // not just this one.
                Destroy(transform.root.gameObject);
			}


		}
        Debug.DrawRay(ray.origin, ray.direction * 1, Color.green);
    }

	void OnTriggerEnter(Collider hit){
		if (hit.tag == "parkpoint") {
			Destroy(transform.root.gameObject);
		}
	}
}
