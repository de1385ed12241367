/*
 * Shows the player's equipped loadout on the robot character. Setup reads the two weapon slots and
 * the equipped clothing from DWEquipmentManager and hands them to SetWeaponModels and SetClothing;
 * both can also be called directly with other values. SetWeaponModels turns on only the left model
 * matching the first slot and the right model matching the second. SetClothing picks face and body
 * materials and a hair object by the ClothingType's integer value, so faceMaterials, bodyMaterials
 * and hairs must follow the enum's order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GSRobotModelController : MonoBehaviour
{
    /// <summary>
    /// Object whose own Renderer, or else the first Renderer found in its children, receives the
    /// clothing materials in SetClothing.
    /// </summary>
    public GameObject ginny;

    /// <summary>
    /// Left-hand models, one per WeaponType, driven by the first slot; the TriLaster field is
    /// matched against WeaponType.TriLaser.
    /// </summary>
    public GameObject leftWeaponModel_RadiatorBlaster;
    public GameObject leftWeaponModel_Laser;
    public GameObject leftWeaponModel_DualLaser;
    public GameObject leftWeaponModel_MultiRayLaser;
    public GameObject leftWeaponModel_ShieldBlaster;
    public GameObject leftWeaponModel_Blaster;
    public GameObject leftWeaponModel_Mosquito;
    public GameObject leftWeaponModel_Anvil;
    public GameObject leftWeaponModel_Prawn;
    public GameObject leftWeaponModel_BladeRing;
    public GameObject leftWeaponModel_PipeRhino;
    public GameObject leftWeaponModel_TriLaster;
    public GameObject leftWeaponModel_Bull;
    public GameObject leftWeaponModel_HoriPlateGlory;
    public GameObject leftWeaponModel_Root;
    public GameObject leftWeaponModel_ShieldEdge;
    public GameObject leftWeaponModel_PowerEdge;
    public GameObject leftWeaponModel_PipeNet;
    public GameObject leftWeaponModel_HeavySnail;
    public GameObject leftWeaponModel_Hornet;
    public GameObject leftWeaponModel_Bison;

    /// <summary>
    /// Right-hand counterparts of the left models, driven by the second weapon slot.
    /// </summary>
    public GameObject rightWeaponModel_RadiatorBlaster;
    public GameObject rightWeaponModel_Laser;
    public GameObject rightWeaponModel_DualLaser;
    public GameObject rightWeaponModel_MultiRayLaser;
    public GameObject rightWeaponModel_ShieldBlaster;
    public GameObject rightWeaponModel_Blaster;
    public GameObject rightWeaponModel_Mosquito;
    public GameObject rightWeaponModel_Anvil;
    public GameObject rightWeaponModel_Prawn;
    public GameObject rightWeaponModel_BladeRing;
    public GameObject rightWeaponModel_PipeRhino;
    public GameObject rightWeaponModel_TriLaster;
    public GameObject rightWeaponModel_Bull;
    public GameObject rightWeaponModel_HoriPlateGlory;
    public GameObject rightWeaponModel_Root;
    public GameObject rightWeaponModel_ShieldEdge;
    public GameObject rightWeaponModel_PowerEdge;
    public GameObject rightWeaponModel_PipeNet;
    public GameObject rightWeaponModel_HeavySnail;
    public GameObject rightWeaponModel_Hornet;
    public GameObject rightWeaponModel_Bison;

    /// <summary>
    /// Both arrays are indexed by (int)ClothingType, so each needs an entry for every clothing
    /// value or SetClothing throws IndexOutOfRangeException.
    /// </summary>
    public Material[] faceMaterials;
    public Material[] bodyMaterials;

    /// <summary>
    /// Indexed like the material arrays; a null entry means that outfit shows no hair and is
    /// skipped when hiding.
    /// </summary>
    public GameObject[] hairs;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The first slot always maps to the left hand and the second slot to the right hand.
    /// </summary>
    public void Setup()
    {
        WeaponType firstWeapon = DWEquipmentManager.firstWeaponSlot;
        WeaponType secondWeapon = DWEquipmentManager.secondWeaponSlot;
        SetWeaponModels(firstWeapon, secondWeapon);

        ClothingType clothingType = DWEquipmentManager.equippedClothing;
        SetClothing(clothingType);        
    }

    /// <summary>
    /// Every model's active state is written from an equality test, so the previous weapon is
    /// switched off in the same pass. If both slots hold the same type, that weapon shows in both
    /// hands. A WeaponType with no model in this list leaves that hand empty.
    /// </summary>
    public void SetWeaponModels(WeaponType firstWeapon, WeaponType secondWeapon)
    {
        leftWeaponModel_RadiatorBlaster.SetActive(firstWeapon == WeaponType.RadiatorBlaster);
        leftWeaponModel_Laser.SetActive(firstWeapon == WeaponType.Laser);
        leftWeaponModel_DualLaser.SetActive(firstWeapon == WeaponType.DualLaser);
        leftWeaponModel_MultiRayLaser.SetActive(firstWeapon == WeaponType.MultiRayLaser);
        leftWeaponModel_ShieldBlaster.SetActive(firstWeapon == WeaponType.ShieldBlaster);
        leftWeaponModel_Blaster.SetActive(firstWeapon == WeaponType.Blaster);
        leftWeaponModel_Mosquito.SetActive(firstWeapon == WeaponType.Mosquito);
        leftWeaponModel_Anvil.SetActive(firstWeapon == WeaponType.Anvil);
        leftWeaponModel_Prawn.SetActive(firstWeapon == WeaponType.Prawn);
        leftWeaponModel_BladeRing.SetActive(firstWeapon == WeaponType.BladeRing);
        leftWeaponModel_PipeRhino.SetActive(firstWeapon == WeaponType.PipeRhino);
        leftWeaponModel_TriLaster.SetActive(firstWeapon == WeaponType.TriLaser);
        leftWeaponModel_Bull.SetActive(firstWeapon == WeaponType.Bull);
        leftWeaponModel_HoriPlateGlory.SetActive(firstWeapon == WeaponType.HoriPlateGlory);
        leftWeaponModel_Root.SetActive(firstWeapon == WeaponType.Root);
        leftWeaponModel_ShieldEdge.SetActive(firstWeapon == WeaponType.ShieldEdge);
        leftWeaponModel_PowerEdge.SetActive(firstWeapon == WeaponType.PowerEdge);
        leftWeaponModel_PipeNet.SetActive(firstWeapon == WeaponType.PipeNet);
        leftWeaponModel_HeavySnail.SetActive(firstWeapon == WeaponType.HeavySnail);
        leftWeaponModel_Hornet.SetActive(firstWeapon == WeaponType.Hornet);
        leftWeaponModel_Bison.SetActive(firstWeapon == WeaponType.Bison);

        rightWeaponModel_RadiatorBlaster.SetActive(secondWeapon == WeaponType.RadiatorBlaster);
        rightWeaponModel_Laser.SetActive(secondWeapon == WeaponType.Laser);
        rightWeaponModel_DualLaser.SetActive(secondWeapon == WeaponType.DualLaser);
        rightWeaponModel_MultiRayLaser.SetActive(secondWeapon == WeaponType.MultiRayLaser);
        rightWeaponModel_ShieldBlaster.SetActive(secondWeapon == WeaponType.ShieldBlaster);
        rightWeaponModel_Blaster.SetActive(secondWeapon == WeaponType.Blaster);
        rightWeaponModel_Mosquito.SetActive(secondWeapon == WeaponType.Mosquito);
        rightWeaponModel_Anvil.SetActive(secondWeapon == WeaponType.Anvil);
        rightWeaponModel_Prawn.SetActive(secondWeapon == WeaponType.Prawn);
        rightWeaponModel_BladeRing.SetActive(secondWeapon == WeaponType.BladeRing);
        rightWeaponModel_PipeRhino.SetActive(secondWeapon == WeaponType.PipeRhino);
        rightWeaponModel_TriLaster.SetActive(secondWeapon == WeaponType.TriLaser);
        rightWeaponModel_Bull.SetActive(secondWeapon == WeaponType.Bull);
        rightWeaponModel_HoriPlateGlory.SetActive(secondWeapon == WeaponType.HoriPlateGlory);
        rightWeaponModel_Root.SetActive(secondWeapon == WeaponType.Root);
        rightWeaponModel_ShieldEdge.SetActive(secondWeapon == WeaponType.ShieldEdge);
        rightWeaponModel_PowerEdge.SetActive(secondWeapon == WeaponType.PowerEdge);
        rightWeaponModel_PipeNet.SetActive(secondWeapon == WeaponType.PipeNet);
        rightWeaponModel_HeavySnail.SetActive(secondWeapon == WeaponType.HeavySnail);
        rightWeaponModel_Hornet.SetActive(secondWeapon == WeaponType.Hornet);
        rightWeaponModel_Bison.SetActive(secondWeapon == WeaponType.Bison);
    }

    public void SetClothing(ClothingType clothingType)
    {
        // Example: a clothing value of 2 uses faceMaterials[2], bodyMaterials[2] and hairs[2].
        Material faceMaterial = faceMaterials[(int)clothingType];
        Material bodyMaterial = bodyMaterials[(int)clothingType];
        // The renderer's material slots are filled in array order, so slot 0 gets the face
        // material and slot 1 the body material.
        Material[] mats = { faceMaterial, bodyMaterial };

        // Hide all hairstyles that could be visible
        for (int i = 0; i < hairs.Length; i++)
        {
            if (hairs[i] != null)
            {
                hairs[i].SetActive(false);
            }   
        }
        
        // All hair objects are hidden first so that only this outfit's hair ends up visible,
        // whatever was shown before.
        if (hairs[(int)clothingType] != null)
        {
            hairs[(int)clothingType].SetActive(true);
        }

        // Falls back to a child Renderer for when the mesh sits below this object rather than on
        // it.
        Renderer ginnyRenderer = ginny.GetComponent<Renderer>();
        if (ginnyRenderer == null)
        {
            ginnyRenderer = ginny.GetComponentInChildren<Renderer>();
        }

        // Assigning the whole array replaces every material slot, so the renderer ends up with
        // exactly these two materials.
        ginnyRenderer.materials = mats;
    }
}
