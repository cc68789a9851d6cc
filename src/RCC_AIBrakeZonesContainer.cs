/*
 * Keeps brake zone transforms in a list and draws each zone's box collider as a translucent red
 * gizmo cube.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

	public List<Transform> brakeZones = new List<Transform>();

	void OnDrawGizmos(){

		for(int i = 0; i < brakeZones.Count; i++){
			
			// Drawing at the origin in each zone's local matrix makes the cube follow that zone's
			// position, rotation and scale.
			Gizmos.matrix = brakeZones[i].localToWorldMatrix;
			Gizmos.color = new Color(1f, 0f, 0f, .25f);
			Vector3 size = brakeZones[i].GetComponent<BoxCollider>().size;
			Gizmos.DrawCube(Vector3.zero, size);

		}

	}

}
