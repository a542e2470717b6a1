/*
 * Copies the galaxyBox material once at Start and makes the copy the scene skybox. Each frame it
 * then feeds this object's local-to-world matrix to the copy's _RotationMatrix, so the sky turns
 * with the object.
 */
using UnityEngine;

public class GalaxyBoxUpdater : MonoBehaviour {
	
	// This script rotates the galaxybox allowing you to look
	// around you.
	
	public Material galaxyBox;
	
	// We assign this to another Material
	// so that we don't actually change the
	// Material asset itself.
	Material workingMaterial;
	
	// Use this for initialization
	void Start () {
		workingMaterial = new Material(galaxyBox);
		RenderSettings.skybox = workingMaterial;
	}
	
	// Update is called once per frame
	void Update () {
		workingMaterial.SetMatrix("_RotationMatrix", transform.localToWorldMatrix);
	}
}
