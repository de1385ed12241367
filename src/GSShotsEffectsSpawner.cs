/*
 * Spawns the visual shot effect for a weapon firing. TriggerEffect picks a muzzle anchor from the
 * weapon's range group and the firing hand. It swaps in the both-hands anchor while fury is active
 * in the boss scene. It then makes one effect per target, aimed at that target, or a single effect
 * facing forward when the list is empty. Every instance is parented under parentAnchor and
 * destroyed after 4 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GSShotsEffectsSpawner : MonoBehaviour
{
    /// <summary>
    /// Short, medium and long muzzle points for each hand, chosen by the weapon groups in
    /// TriggerEffect.
    /// </summary>
    public Transform leftShortTransform;
    public Transform leftMediumTransform;
    public Transform leftLongTransform;

    public Transform rightShortTransform;
    public Transform rightMediumTransform;
    public Transform rightLongTransform;

    /// <summary>
    /// Used as the muzzle during boss-scene fury, and its forward direction aims every effect that
    /// has no target.
    /// </summary>
    public Transform bothHandsTransform;

    // Singular effect
    public GameObject singularEffect;

    // Anchor, to reset local transform, cause all local transforms are flipped on x axis
    public GameObject parentAnchor;


    /// <summary>
    /// hand == true selects the left anchors and false the right. An unlisted weapon type throws
    /// ArgumentException before anything spawns. An empty targets list still produces one
    /// untargeted effect.
    /// </summary>
    public void TriggerEffect(WeaponType weaponType, bool hand, List<Transform> targets)
    {
        Transform anchor;

        bool isFury = GameController.instance.weapon.furyActive &&
                      SceneManager.GetActiveScene().name == "Boss_Prefab";

        switch (weaponType)
        {
            // Groups: RadiatorBlaster through Blaster fire from the short anchors, Mosquito
            // through TriLaser from the medium ones, and every later type from the long ones.
            case WeaponType.RadiatorBlaster:
            case WeaponType.Laser:
            case WeaponType.DualLaser:
                anchor = hand ? leftShortTransform : rightShortTransform;
                break;

            case WeaponType.MultiRayLaser:
            case WeaponType.ShieldBlaster:
            case WeaponType.Blaster:
                anchor = hand ? leftShortTransform : rightShortTransform;
                break;

            case WeaponType.Mosquito:
            case WeaponType.Anvil:
            case WeaponType.Prawn:
                anchor = hand ? leftMediumTransform : rightMediumTransform;
                break;

            case WeaponType.BladeRing:
            case WeaponType.PipeRhino:
            case WeaponType.TriLaser:
                anchor = hand ? leftMediumTransform : rightMediumTransform;
                break;

            case WeaponType.Bull:
            case WeaponType.HoriPlateGlory:
            case WeaponType.Root:
                anchor = hand ? leftLongTransform : rightLongTransform;
                break;

            case WeaponType.ShieldEdge:
            case WeaponType.PowerEdge:
                anchor = hand ? leftLongTransform : rightLongTransform;
                break;

            case WeaponType.PipeNet:
            case WeaponType.HeavySnail:
                anchor = hand ? leftLongTransform : rightLongTransform;
                break;

            case WeaponType.Hornet:
            case WeaponType.Bison:
                anchor = hand ? leftLongTransform : rightLongTransform;
                break;
            default:
                throw new System.ArgumentException("Unsupported weapon type:\t" + weaponType);
        }

        GameObject effect;
        // With no effect assigned the call returns without spawning, but only after the weapon
        // switch, so unsupported types still throw.
        if (singularEffect != null)
        {
            effect = singularEffect;
        }
        else
        {
            return;
        }

        // Only in the scene named "Boss_Prefab" does active fury override the hand anchor, so fury
        // shots come from both hands.
        if (isFury)
        {
            anchor = bothHandsTransform;
        }

        // Example: three targets give three instances from the same anchor, each rotated toward
        // its own target.
        if (targets.Count > 0)
        {
            foreach (Transform target in targets)
            {
                SpawnEffect(effect, anchor, target);
            }
        }
        else
        {
            SpawnEffect(effect, anchor, null);
        }
    }

    /// <summary>
    /// source supplies the spawn position; the target, when present, supplies only the facing
    /// direction.
    /// </summary>
    private void SpawnEffect(GameObject effect, Transform source, Transform target)
    {
        if (target != null)
        {
            // This Instantiate overload places the instance at the given world position and
            // rotation and then parents it, so the parent's flipped transform does not move the
            // spawn point.
            GameObject instance = Instantiate(
                effect,
                source.position,
                Quaternion.LookRotation(target.position - source.position),
                parentAnchor.transform
            );
            Destroy(instance, 4f);
        }
        else
        {
            // Untargeted effects face bothHandsTransform.forward even when they spawn at a single
            // hand's anchor.
            GameObject instance = Instantiate(
                effect,
                source.position,
                Quaternion.LookRotation(bothHandsTransform.forward),
                parentAnchor.transform
            );
            Destroy(instance, 4f);
        }
    }
}
