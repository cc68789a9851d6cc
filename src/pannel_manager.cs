/*
 * An empty MonoBehaviour component declaring no fields or methods.
 */
using UnityEngine;

public class pannel_manager : MonoBehaviour {

}
