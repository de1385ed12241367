/*
 * Runs one pooled mutant enemy each frame. Once the player is more than one unit ahead of it on z,
 * it slides backward. Otherwise, within attackDistanse it strikes once and dies, and while
 * targeting is set it turns toward the player and runs at them. Init must run before Update,
 * because it supplies the player transform and resets health and flags. Every kill path ends in
 * Die, which shows the particle and unregisters the enemy, then hands it back to zombiPool 0.75
 * seconds later.
 */
using UnityEngine;
using System;

public class ZombiChildren : DWEnemy {

    private const string ATTACK = "ATTACK";
    private const string MOVE = "RUN";

    [SerializeField]
	Transform zombiTransform;
	[SerializeField]
	Animator animator;
    [SerializeField]
    ZombiContener zombiPool;
    [SerializeField]
    GameObject shotParticle;
    [SerializeField]
    Transform piwpawAnchor;
    [SerializeField]
    Transform playerChild;

    [SerializeField, Range(0f, 100f)]
	float hp;
    [SerializeField, Range(0f, 100f)]
    float speed;
	[HideInInspector]
	public GSMutantMovement mother;
	[SerializeField]
	public GameObject particle;

	[SerializeField, Range(0f, 100f)]
	float attackDistanse = 5.2f, damage = 10f;
    [SerializeField, Range(0f, 100f)]
    float attakRate = 1f;
	[SerializeField, Range(0f, 100f)]
	float radius = 15f;
	[HideInInspector]
	public bool targeting = true;

    [SerializeField]
    AudioClip attackSound;

    Transform player;
    float lastAttackTime;
    private float _hp;
    private Transform bodyAnchor;
    public BossMutantAi boss;

    public bool isBehing;
    private AudioSource audioSource;

    /// <summary>
    /// Runs on every reuse from the pool: it restores the scale and hides the death particle that
    /// Die left showing, and adds an AudioSource if none exists so Attack can play its sound.
    /// </summary>
    private void OnEnable()
    {
        this.transform.localScale = Vector3.one;
        particle.SetActive(false);
        audioSource = this.GetComponent<AudioSource>();
        if (audioSource == null)
            audioSource = this.gameObject.AddComponent<AudioSource>();
    }

    void Update () {
		// isDead is set by Die, so the enemy stands still during the 0.75 s before it is returned.
		if (isDead)
			return;
		Vector3 distanceProj = player.position - transform.position;
        // Once set, the behind branch below takes precedence over attacking and chasing.
        if (distanceProj.z > 1f)
        {
            behind = true;
            isBehing = true;  
        }
        // Update keeps running after this call in the same frame.
        if (distanceProj.z > 15f)
        {
            ReturnToPool();
        }
        if (isBehing)
        {
            // Moves along world z only, for example speed 10 with a 0.02 s frame gives 0.2 units
            // per frame.
            zombiTransform.position += new Vector3(0f, 0f, -speed * Time.deltaTime);
        }
        else if (Vector3.Distance(transform.position, player.position) <= attackDistanse)
        {
            Vector3 directionAttack = (player.position - zombiTransform.position);
            // Atan2(x, z) gives the yaw about the up axis in degrees, so a direction of (1, 0, 1)
            // gives 45.
            float targetAngAttack = Mathf.Atan2(directionAttack.x, directionAttack.z) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(targetAngAttack, Vector3.up), speed * Time.deltaTime);
            animator.SetFloat(MOVE, 0f);
            Berling();
        }
        else if (targeting)
        {
            Vector3 direction = (player.position - zombiTransform.position).normalized;
            // y is zeroed so the turn and the movement stay horizontal.
            direction.y = 0f;
            float targetAng = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.AngleAxis(targetAng, Vector3.up), speed * Time.deltaTime);
            zombiTransform.position += direction * speed * Time.deltaTime;
            animator.SetFloat(MOVE, 1f);
        }
    }

    void Tower()
    {
        // Attack fires only when the z gap is within attackDistanse and the x gap is within 4.
        float gap = Mathf.Abs(zombiTransform.position.z - player.position.z);
        if (gap <= attackDistanse)
        {
            gap = Mathf.Abs(zombiTransform.position.x - player.position.x);
            if (gap <= 4)
            {
                Attack();
            }
        }
    }

    public void Attack()
    {
        // Attack passes when more than attakRate seconds have gone by since the last one: with a
        // rate of 1 and a last attack at 10.0, a call at 11.2 passes. SpawnPiwPaw runs before
        // lastAttackTime is updated, so it passes the same check.
        if (attakRate < Time.time - lastAttackTime)
        {
            SpawnPiwPaw();
            animator.SetBool(ATTACK, true);
            lastAttackTime = Time.time;
            ZombiMove.OnDamage();
            audioSource.PlayOneShot(attackSound);
        }
        animator.SetBool(ATTACK, false);
    }

    /// <summary>
    /// Contact hit: the player takes damage once and the enemy then dies, so each enemy hits at
    /// most once this way.
    /// </summary>
    void Berling()
    {
        GameController.instance.DamagePlayer(damage);
        animator.SetBool(ATTACK, true);
        Die();
    }

    private void SpawnPiwPaw()
    {
        if (isBehing)
            return;
        if (attakRate < Time.time - lastAttackTime)
        {
            // Creates a new shot each time and parents it to piwpawAnchor, aimed from the body
            // toward playerChild.
            GameObject go = Instantiate(shotParticle);
            go.transform.position = piwpawAnchor.position;
            go.transform.parent = piwpawAnchor;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            PiwPaw shot = go.GetComponent<PiwPaw>();
            Vector3 shotTarget = (playerChild.position - zombiTransform.position).normalized;

            if (shot != null)
            {
                shot.Init(shotTarget, damage, playerChild);
            }
            animator.SetBool(ATTACK, true);
            lastAttackTime = Time.time;
        }
    }

    public override void Damage(float dmg, int weaponType) {
        _hp -= dmg;
        CSEnemyHitEffect hitEffect = GetComponent<CSEnemyHitEffect>();
        if (hitEffect != null) hitEffect.ShowHitEffect();
		if (_hp <= 0f)
        {
            Die();
        }
		
	}

    /// <summary>
    /// dmg is a fraction of the current hp: with 40 hp and 0.25, it removes 10 and leaves 30. hp
    /// only reaches zero at a fraction of 1 or more.
    /// </summary>
    public override void DamagePercent (float dmg, int weaponType)
    {
        dmg = _hp * dmg;
        _hp -= dmg;
		if (_hp <= 0f)
        {
            Die();
        }
	}

	public override void DamageFatal (int weaponType, float dmg = 0f)
    {
		Die();
	}

    public override Transform GetBodyAnchor()
    {
        return this.transform;
    }

    public override GSReward GetReward ()
    {
		return new GSReward (GSRewardType.Coins, 1);
	}

    /// <summary>
    /// Resets the state for each spawn, taking starting health from the serialized hp.
    /// </summary>
    public override void Init (int tier, Transform player)
    {
		this.player = player;
		isDead = false;
		behind = isBehing = false;
		targeting = true;
        _hp = hp;
    }

    public override bool IsBehind ()
    {
		return behind;
	}

    public override void Kill ()
    {
		if (!isDead)
			Die ();
	}

    /// <summary>
    /// Needs either mother or boss to be set, and does nothing for an enemy already dead. CancelInvoke
    /// first drops any pending Return, then the delayed Return lets the particle play before the
    /// enemy goes back to the pool.
    /// </summary>
    protected override void Die()
    {
        if (isDead)
            return;
        particle.SetActive(true);
        particle.gameObject.GetComponent<ParticleSystem>().Play();
        CancelInvoke();
        if (mother != null)
            mother.ModifyChildrenCount(-1);
        else
            boss.zombiChild.Remove(this);
        ZombieSpawner.ZombiList.Remove(this);
        DWEnemy.FireZombieKilled(this);
        isDead = true;
        Invoke("Return", 0.75f);
    }

    void Return()
    {
        zombiPool.ReturnZombi(this);
    }

    public override void Stun (float duration)
    {
		Die ();
	}

    /// <summary>
    /// Leaves through PoolItem rather than zombiPool, and only removes the enemy from ZombiList if
    /// it is present.
    /// </summary>
    public void ReturnToPool()
    {
        PoolItem poolItem = GetComponent<PoolItem>();
        if (poolItem != null)
            poolItem.Remove();
        DWEnemy enemy = GetComponent<DWEnemy>();
        if (enemy == null)
            enemy = GetComponentInChildren<DWEnemy>();
        if(ZombieSpawner.ZombiList.Contains(enemy))
            ZombieSpawner.ZombiList.Remove(enemy);
    }
}
