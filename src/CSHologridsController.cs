/*
 * Drives two side hologram meshes by writing a "_Static" float on each one's own material.
 * Activate calls set that value and mark a side active, but only while the hologrids are enabled.
 * Deactivate calls always reset the value to zero and clear the flag. EnableHologrids and
 * DisableHologrids show or hide both objects and open or close that gate, and other code reads the
 * flags through the query methods.
 */
using UnityEngine;

public class CSHologridsController : MonoBehaviour {

	public static CSHologridsController instance;

	public GameObject leftHologrid;
	public GameObject rightHologrid;

	private Material leftMaterial;
	private Material rightMaterial;

	private float currentStrafe;

	private bool isLeftActive;
	private bool isRightActive;

	private bool ableToActiveHologrids;

	private float strafeActivationThreshold = 2f;

	void Awake() {
		// The first instance to wake keeps the static slot; later ones still run but cannot be
		// reached through it.
		if(instance == null) {
			instance = this;
		} 

		// Reading .material gives each renderer its own material copy, so the values set below
		// change only these two meshes.
		leftMaterial = leftHologrid.GetComponent<MeshRenderer>().material;
		rightMaterial = rightHologrid.GetComponent<MeshRenderer>().material;

		ableToActiveHologrids = true;
	}

	/// <summary>
	/// Unity runs Awake before OnEnable, so the cached materials already exist here.
	/// </summary>
	void OnEnable() {
		leftMaterial.SetFloat("_Static", 0.0f); 
		rightMaterial.SetFloat("_Static", 0.0f); 
	}

	public void ActivateLeftHologrid(float alpha) {
		if(ableToActiveHologrids) {
			leftMaterial = leftHologrid.GetComponent<MeshRenderer>().material;
			leftMaterial.SetFloat("_Static", alpha); 
			isLeftActive = true;
		}
	}

	public void ActivateRightHologrid(float alpha) {
		if(ableToActiveHologrids) {
			rightMaterial = rightHologrid.GetComponent<MeshRenderer>().material;
			rightMaterial.SetFloat("_Static", alpha); 
			isRightActive = true;
		}
	}

	public void DeactivateLeftHologrid() {
		leftMaterial = leftHologrid.GetComponent<MeshRenderer>().material;
		leftMaterial.SetFloat("_Static", 0.0f); 
		isLeftActive = false;
	}

	public void DeactivateRightHologrid() {
		rightMaterial = rightHologrid.GetComponent<MeshRenderer>().material;
		rightMaterial.SetFloat("_Static", 0.0f); 
		isRightActive = false;
	}

	public void EnableHologrids() {
		leftHologrid.SetActive(true);
		rightHologrid.SetActive(true);
		
		leftMaterial.SetFloat("_Static", 0.0f); 
		rightMaterial.SetFloat("_Static", 0.0f); 

		ableToActiveHologrids = true;
	}

	public void DisableHologrids() {
		leftHologrid.SetActive(false);
		rightHologrid.SetActive(false);

		ableToActiveHologrids = false;
	}

	public bool IsLeftHologridActive() {
		return isLeftActive;
	}

	public bool IsRightHologridActive() {
		return isRightActive;
	}

	public bool AbleToActiveHologrids() {
		return ableToActiveHologrids;
	}
}
