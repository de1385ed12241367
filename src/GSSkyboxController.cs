/*
 * Rotates the scene's skybox material. Start picks a random base of 0, 90 or 180 degrees, and
 * Rotate writes that base plus the given angle as an absolute value, not a cumulative one.
 */
using UnityEngine;

public class GSSkyboxController : MonoBehaviour
{
    private Material currentSky;
    private float startRotation;

    // Start is called before the first frame update
    void Start()
    {
        currentSky = RenderSettings.skybox;
        // Random.Range with int arguments excludes the upper bound, so the factor is 0, 1 or 2.
        startRotation = Random.Range(0,3) * 90;
        Rotate(0);        
    }

    public void Rotate(float angle)
    {
        currentSky.SetFloat("_Rotation", startRotation + angle);
    }    
}
