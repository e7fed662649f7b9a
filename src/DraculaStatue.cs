/*
 * Turns a statue into a damageable enemy tied to a Dracula boss. SetStatue links the boss, refills
 * hit points, registers the statue as an enemy and starts its lasers. Every frame, Update mirrors
 * the boss's state onto the HP bar, laser and eye glow, aims and stretches the laser toward the
 * boss, and keeps the laser scripts fed as if a mouse button were held. Player attacks entering
 * its trigger lower hit points through TakeDamage. At zero, the statue spawns a poof, switches to
 * Dead, materializes the boss, reports to GameController and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using Attacks;
using Database.Scripts;
using Enemies;
using UnityEngine;

public class DraculaStatue: MonoBehaviour
{
    

    public GameObject PoofOBJ;
    public GameObject PoofInstantiate;

    public GameObject EyeGlow;
    public DraculaStatueState statueState;
    public int statueMaxHp;
    public int statueHitPoints; 
    public EnemyBehaviour dracula;
    public HP_Canvas hpCanvas;
   
    public GameObject laserParent;
    public List<ConLaser> conLasers;
    public MouseTargetLasers mouseTargetLasers;
    public MetaAudioController metaAudioController;


    public GameObject playerTargetCircle;
    public GameObject coopTargetCircle;

    private void Start()
    {
        statueState = DraculaStatueState.Inactive;
    }
    private void Update()
    {
        // Stays idle until SetStatue supplies the boss, since everything below reads its state and
        // position.
        if(dracula == null)
        {
            return;
        }

        // States not listed here leave the canvas, laser and glow as they were.
        switch (dracula._draculaState)
        {
            case DraculaState.Silhouette:
                hpCanvas.gameObject.SetActive(true);
                laserParent.gameObject.SetActive(true);
                EyeGlow.gameObject.SetActive(true);
                break;
            case DraculaState.Materialized:
                hpCanvas.gameObject.SetActive(false);
                laserParent.gameObject.SetActive(false);
                EyeGlow.gameObject.SetActive(false);
                break;
            case DraculaState.BatCircle:
                hpCanvas.gameObject.SetActive(false);
                laserParent.gameObject.SetActive(false);
                EyeGlow.gameObject.SetActive(false);
                break;
        }
      
        //make the lasers look at the dracula
        var newStatuePos = new Vector3(transform.position.x, 2, transform.position.z);
        // The target keeps the laser parent's own height, so LookAt turns it only around the
        // vertical axis.
        Vector3 laserLookAtDracula = new Vector3(dracula.transform.position.x, laserParent.transform.position.y, dracula.transform.position.z);
        laserParent.transform.LookAt(laserLookAtDracula);
      var distance = Vector3.Distance(newStatuePos, laserLookAtDracula);
        // The beam is stretched along local z in proportion to distance: a statue 16 units from
        // the boss gives a z scale of 2.
        laserParent.transform.localScale = new Vector3(1, 1, distance / 8);

        //lasers:
        foreach (ConLaser conLaser in conLasers)
        {
            // Calling the held handlers every frame keeps the lasers, targeting and audio running
            // without real mouse input; SetStatue makes the matching button-down calls first.
            conLaser.OnMouseButtonHeld();
        }

        mouseTargetLasers.OnMouseButtonHeld();
        metaAudioController.OnMouseButtonHeld();
    }
    public void SetStatue(EnemyBehaviour _dracula)
    {
        dracula = _dracula;
        ChangeStatueState(DraculaStatueState.Active);
        statueHitPoints = statueMaxHp;
        hpCanvas.SetMaxHP(statueHitPoints);
        hpCanvas.gameObject.SetActive(true);

        //change layer
        var enemyLayer = LayerMask.NameToLayer("Enemy");
        // Switching to the Enemy layer and tag, then adding the object to the controller's enemy
        // list, makes the statue count as an enemy target.
        this.gameObject.layer = enemyLayer;
        mouseTargetLasers.gameObject.SetActive(true);

        foreach (var conLaser in conLasers)
        {
            conLaser.OnMouseButtonDown();
        }
        mouseTargetLasers.OnMouseButtonDown();
        metaAudioController.OnMouseButtonDown();

        this.gameObject.tag = "Enemy";

   GameController.gameControllerBehaviour.AddEnemyToList(this.gameObject);
  
    }

    public void ChangeStatueState(DraculaStatueState newState)
    {
        statueState = newState;
        switch (newState)
        {
            case DraculaStatueState.Inactive:
                break;
            case DraculaStatueState.Active:
                break;
            case DraculaStatueState.Dead:
                // Destroying the statue forces the boss into its materialized form and notifies
                // GameController.
                dracula.ChangeDraculaState(DraculaState.Materialized);
                GameController.DraculaStatueDestroyed();

                break;
        }
    }



    public void TakeDamage(int damage)
    {
        statueHitPoints -= damage;
        hpCanvas.UpdateCurrentHP(statueHitPoints, statueMaxHp, false);
        if (statueHitPoints <= 0)
        {
            // The poof copies the statue's scale so the effect matches its size.
            PoofInstantiate = Instantiate(PoofOBJ, this.transform.position, PoofOBJ.transform.rotation);
            
            PoofInstantiate.transform.localScale = this.transform.localScale;
            ChangeStatueState(DraculaStatueState.Dead);
            hpCanvas.gameObject.SetActive(false);
            mouseTargetLasers.gameObject.SetActive(false);
            // Deactivating the object also stops Update, so the lasers are no longer driven or
            // aimed.
            this.gameObject.SetActive(false);
        }
    }

    public IEnumerator Wiggle()
    {
        // Must be run through StartCoroutine; the animator flag stays set for half a second.
        this.gameObject.GetComponent<Animator>().SetBool("IsWiggling", true);
        yield return new WaitForSeconds(0.5f);
        this.gameObject.GetComponent<Animator>().SetBool("IsWiggling", false);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Hits count only after SetStatue has activated the statue and before it dies.
        if (statueState == DraculaStatueState.Dead || statueState == DraculaStatueState.Inactive)
        {
            return;
        }

        if (!other.gameObject.tag.Equals("PlayerAttack"))
        {
            return;
        }

        PlayerMeleeAttackBehaviour meleeAttack = other.GetComponent<PlayerMeleeAttackBehaviour>();
        PlayerProjectileRangedAttackBehaviour projectileAttack = other.GetComponent<PlayerProjectileRangedAttackBehaviour>();

        if (meleeAttack)
        {
            if (meleeAttack.attackInformation.attackType == AttackType.Melee)
            {
                // Only hits of the Melee attack type consume their collider; other types on this
                // component keep it.
                meleeAttack.DestroyCollider();
            }


            var damage = meleeAttack.attackInformation.damage;
            if (meleeAttack.doubleAttack == true)
            {
                // The two doublings stack: a 10-damage hit with both set deals 40.
                damage *= 2;
            }

            if (meleeAttack.playerThatAttacks._meleeMastery)
            {
                damage *= 2;
            }

            TakeDamage(damage);

        }

        if (projectileAttack)
        {


            var damage = projectileAttack.attackInformation.damage;
            if (projectileAttack.doubleDamage == true)
            {
                damage *= 2;
            }

            if (projectileAttack.playerThatAttacks != null && projectileAttack.playerThatAttacks._rangedMastery)
            {
                damage *= 2;
            }

            TakeDamage(damage);

            // Non-piercing projectiles are removed after dealing damage; piercing ones continue.
            if (!projectileAttack.piercing)
            {
                Destroy(other.gameObject);
            }
        }
    }

  

    public void SetAsTarget(Player.PlayerController playerController)
    {
        // Exactly one circle is shown, chosen by whether the targeting player is the co-op player.
        if (playerController.isCoopPlayer)
        {
            coopTargetCircle.SetActive(true);
            playerTargetCircle.SetActive(false);
        }
        else
        {
            coopTargetCircle.SetActive(false);
            playerTargetCircle.SetActive(true);
        }
    }

    public void RemoveAsTarget()
    {
        coopTargetCircle.SetActive(false);
        playerTargetCircle.SetActive(false);
    }
}
