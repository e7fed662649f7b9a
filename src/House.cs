/*
 * Tracks the player's house health. Hits from enemy attacks, snowballs, bats and bosses cost one
 * point each, and Heal restores one. OnEnable registers the house in GameController's static
 * fields. One second later, SetBarHp sets max health from the saved game mode and refreshes the
 * HUD bars and house indicator. TakeDamage updates the HP canvas and GameController, starts the
 * Break animation at zero health, and shakes the house briefly. Update holds the house at the
 * height captured on enable.
 */
using System.Collections;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class House : MonoBehaviour
{
    /// <summary>
    /// Neither TakeDamage nor Heal clamps hp, so hp can fall below zero or rise above maxHP.
    /// </summary>
    public int hp, maxHP;
    public HP_Canvas hpCanvas;
    public GameObject HitMarker;
    public GameObject HitMarkerInstance;
    public GameObject houseTarget;
    public System.Collections.Generic.List<HouseIndicator> houseIndicators;
    public UI_ResourcesInformation ui_info;
    public Renderer houseReferenceToIndicator;
    public GameObject realHouse;

    /// <summary>
    /// Cooldown flag consulted only for Sandrhino contact, so one charge doesn't hit the house on
    /// several trigger entries.
    /// </summary>
    private bool canGetHitByBoss;
    /// <summary>
    /// -1 means no height has been captured yet, and Update skips pinning until OnEnable sets it.
    /// </summary>
    float _houseY = -1f;
    
    private void OnEnable()
    {
        GameController.house = this;
        GameController.houseTarget = houseTarget;
        canGetHitByBoss = true;
        // The indicator list starts empty on every enable.
        houseIndicators = new System.Collections.Generic.List<HouseIndicator>();
        // Gives the canvas the inspector maxHP at once, so it has a valid maximum before the
        // delayed SetBarHp.
        hpCanvas.SetMaxHP(maxHP);
        // Max health is set a second later, after the game mode from the save is assumed to be
        // loaded; until then maxHP keeps its inspector value.
        Invoke("SetBarHp", 1);
        _houseY = transform.position.y;
    }

    void OnTriggerEnter(Collider other)
    {
        // Each attack branch costs exactly one hp and spawns a hit marker where the attack
        // touched.
        if (other.tag.Equals("EnemyAttack")) {
            if (other.GetComponent<YeetusSnowball>())
            {
                TakeDamage();
                Instantiate(HitMarker, other.transform.position, HitMarker.transform.rotation);
                // The snowball bursts rather than being destroyed directly, so a GluttonSnowball
                // can still spawn its minions.
                other.GetComponent<YeetusSnowball>().DestroyThisBall();
            }
            else if (other.GetComponent<GluttonSnowball>())
            {
                TakeDamage();
                Instantiate(HitMarker, other.transform.position, HitMarker.transform.rotation);
                other.GetComponent<GluttonSnowball>().DestroyThisBall();
            }
            else
            {
                Enemies.EnemyAttack enemyAttackOnContact = other.GetComponent<Enemies.EnemyAttack>();
                // Spit attacks pass through the house with no damage and are left alone.
                if (enemyAttackOnContact != null && enemyAttackOnContact.spitAttack)
                {
                    return;
                }
                TakeDamage();
                Instantiate(HitMarker, other.transform.position, HitMarker.transform.rotation);
                if (enemyAttackOnContact != null)
                {
                    // AOE attacks are removed through their own delayed destroy rather than
                    // destroyed immediately.
                    if (enemyAttackOnContact.aoeAttack)
                        enemyAttackOnContact.InvokeDestroyAOE();
                    else
                        Destroy(other.gameObject);
                }
                else
                {
                    Destroy(other.gameObject);
                }
            }
        } else if (other.tag.Equals("Enemy"))
        {
            // A bat both damages the house and is told it hit. The code then continues to the boss
            // check below.
            DraculasBat dcBat = other.GetComponent<DraculasBat>();
            if (dcBat)
            {
                dcBat.HitHouse();
                TakeDamage();
                Instantiate(HitMarker, other.transform.position, HitMarker.transform.rotation);
            }
            // Enemies without EnemyBehaviour, bats included, stop here.
            if (other.GetComponent<Enemies.EnemyBehaviour>() == null) return;
            Database.Scripts.EnemyDatabaseEntry enemy = other.GetComponent<Enemies.EnemyBehaviour>().enemyInstance.enemyInformation;
            if (enemy.boss)
            {
                // && binds tighter than ||, so Sandrhino needs the cooldown to be open, while
                // HogRider always deals damage and also starts the cooldown.
                if(enemy.bossName == Database.Scripts.Boss.Sandrhino && canGetHitByBoss || enemy.bossName == Database.Scripts.Boss.HogRider)
                {
                    StartCoroutine(GotHitByBoss());
                    TakeDamage();
                    Instantiate(HitMarker, other.transform.position, HitMarker.transform.rotation);
                }
            }
        }
    }

    public void StartInteract(Player.PlayerController playerController)
    {
        // While the save says the house is locked, interaction does nothing.
        if (!SaveStateBehaviour.instance.gameStateSave.houseIsUnlocked)
            return;
        ui_info.player = playerController;
        ui_info.StartHoldAnimation();
    }
    
    public void EndInteract()
    {
        ui_info.CancelHoldAnimation();
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag.Equals("Floor"))
        {
            // Once the house lands on the floor, it turns kinematic so physics stops moving it.
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    /// <summary>
    /// Holds the Shake parameter true for 0.1 seconds on this animator and, if set, on realHouse's
    /// animator.
    /// </summary>
    public IEnumerator ShakeHouse()
    {
        gameObject.GetComponent<Animator>().SetBool("Shake", true);
        if (realHouse)
        {
            realHouse.GetComponent<Animator>().SetBool("Shake", true);
        }
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<Animator>().SetBool("Shake", false);
        if (realHouse)
        {
            realHouse.GetComponent<Animator>().SetBool("Shake", false);
        }
    }

    /// <summary>
    /// Closes the boss-hit window for one second.
    /// </summary>
    public IEnumerator GotHitByBoss()
    {
        canGetHitByBoss = false;
        yield return new WaitForSeconds(1f);
        canGetHitByBoss = true;
    }

    private void SetBarHp()
    {
        var mode = SaveStateBehaviour.instance.gameStateSave.gameMode;


        // BossRush and Pacifist give the house 32 max hp, every other mode 16; current hp is the
        // one restored from the save.
        if (mode == GameMode.BossRush || mode == GameMode.Pacifist)
        {
            maxHP = 32;
        }

        else
        {
            maxHP = 16;
        }
        

        hpCanvas.SetMaxHP(maxHP);
        // The HUD bars receive only the current hp. The coop bar is refreshed only when a coop
        // player exists.
        GameController.HUD_Controller_Player.SetHouseBar(hp);
        if (GameController.coopPlayer)
            GameController.HUD_Controller_Coop.SetHouseBar(hp);
        // The house indicator is initialized only after maxHP has its final value.
        GameController.gameControllerBehaviour.houseIndicator.Initialize();
    }

    public void TakeDamage()
    {
        hp--;
        hpCanvas.UpdateCurrentHP(hp, maxHP);
        GameController.HouseDamaged(hp);
        // Reaching 0, for example from 1, sets Break. Further hits keep lowering hp and set Break
        // again.
        if (hp <= 0)
        {
            gameObject.GetComponent<Animator>().SetBool("Break", true);
            if (realHouse)
            {
                realHouse.GetComponent<Animator>().SetBool("Break", true);
            }
        }
        StartCoroutine(ShakeHouse());
    }

    public void Heal()
    {
        hp++;
        hpCanvas.RecoverHP(hp, maxHP);
        GameController.HouseHealed(hp);
    }

    private void Update()
    {
        // Overrides any vertical movement each frame once a height has been captured.
        if (_houseY != -1)
        {
            transform.position = new Vector3(transform.position.x, _houseY, transform.position.z);
        }
    }
}
