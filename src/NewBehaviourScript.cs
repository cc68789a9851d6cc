using UnityEngine;
public class NewBehaviourScript : MonoBehaviour
{
	public Transform target  ;
    void Start()
    {
        // Find returns null when no object is named cube, and reading transform from it then
        // throws.
        target = GameObject.Find("cube").transform;
    }

    void Update()
    {

        if (target)
        {
            float distance = Vector3.Distance(target.position, this.transform.position); // The units in this case are meter but in your game might vary
        }





    }
}
