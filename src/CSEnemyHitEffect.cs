/*
 * Flashes an enemy's renderer with a separate damage material when it is hit. Start finds a
 * Renderer on the object or its children, keeps a copy of its material, and builds the damage
 * material from another copy using the inspector colours, textures and dissolve power.
 * ShowHitEffect swaps the damage material in, and a coroutine puts the kept copy back after
 * hitTime seconds.
 */
using UnityEngine;
using System.Collections;

public class CSEnemyHitEffect : MonoBehaviour {

    public Texture whiteTexture;
    public Texture blackTexture;

    public Color mainColor;
    public Color dissolveEmissionColor;
    public float dissolvePower;

    public float hitTime;

    Material damageMaterial;

    Renderer renderer;
    Material originalMaterial;
    Material currentMaterial;

    // Use this for initialization
    void Start()
    {
        renderer = gameObject.GetComponent<Renderer>();
        if (renderer == null)
        {
            renderer = gameObject.GetComponentInChildren<Renderer>();
        }

        // Without a renderer no materials are made, and ShowHitEffect does nothing.
        if (renderer == null)
        {
            return;
        }

        originalMaterial = new Material(renderer.material);
        damageMaterial = new Material(renderer.material);

        SetDamageMaterial(damageMaterial);
    }

    public void ShowHitEffect()
    {
        if (renderer == null)
        {
            return;
        }

        renderer.material = damageMaterial;

        StartCoroutine(ReturnToOriginalMaterial());
    }

    void SetDamageMaterial(Material target)
    {
        damageMaterial = target;

        damageMaterial.SetColor("_Color", mainColor);
        damageMaterial.SetColor("_DissolveEmissionColor", dissolveEmissionColor);
        damageMaterial.SetFloat("_DissolvePower", dissolvePower);

        damageMaterial.mainTexture = whiteTexture;
        damageMaterial.SetTexture("_DissolveTex", blackTexture);
    }
	
    IEnumerator ReturnToOriginalMaterial()
    {
        yield return new WaitForSeconds(hitTime);

        renderer.material = originalMaterial;
    }
}
