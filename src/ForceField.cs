/*
 * Handles a camp's force-field dome with hit points. Each enemy attack that touches it costs one
 * HP. At zero the dome shuts off, tells its FarmField and asks GameController to retarget enemies.
 * Max HP is 5 plus GameController.domeHealthModifier, recomputed on enable, on activation and when
 * HP is set. A day/night handler swaps two object lists, the controller and the HP-bar height, and
 * time 0 gets the day layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ForceField : MonoBehaviour
{
    public HP_Canvas hp_Canvas;
    public GameObject HitMarker;
    public GameObject ExplosionFX;
    public GameObject IndicatorOBJ;

    public Fields.FarmField farmField;

    public int maxHitPoints = 5;
    /// <summary>
    /// FarmField reads and writes this directly when saving and loading.
    /// </summary>
    public int _currentHitPoints = 5;
    private bool _dead = false;

    public bool isActive = false;

    public ForceFieldController forceFieldController;

    public List<GameObject> objectsToBeUnableDuringDay;
    public List<GameObject> objectsToBeUnableDuringNight;

    public float yHpCanvasDuringDay;
    public float yHpCanvasDuringNight;

    public void Start()
    {
        GameController.OnDaytimeChanged += DomeOnDayChanged;
    }

    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= DomeOnDayChanged;
    }

    /// <summary>
    /// Time 0 hides the day-off list and shows the night-off list, and any other time does the
    /// reverse. Objects are switched on only while isActive, so a broken dome stays hidden.
    /// forceFieldController runs only when time is not 0.
    /// </summary>
    private void DomeOnDayChanged(int time)
    {
        if (time == 0)
        {
            foreach (GameObject objectToBeUnable in objectsToBeUnableDuringDay)
            {
                objectToBeUnable.SetActive(false);
            }

            foreach (GameObject objectToBeUnable in objectsToBeUnableDuringNight)
            {
                if(isActive)
                {
                    objectToBeUnable.SetActive(true);
                }
            }

            forceFieldController.enabled = false;
            ExplosionFX.SetActive(false);
            hp_Canvas.gameObject.transform.localPosition = new Vector3(hp_Canvas.gameObject.transform.localPosition.x, yHpCanvasDuringDay, hp_Canvas.gameObject.transform.localPosition.z);
        }
        else
        {
            foreach (GameObject objectToBeUnable in objectsToBeUnableDuringDay)
            {
                if (isActive)
                {
                    objectToBeUnable.SetActive(true);
                }
            }

            foreach (GameObject objectToBeUnable in objectsToBeUnableDuringNight)
            {
                 objectToBeUnable.SetActive(false);
            }

            forceFieldController.enabled = true;
            hp_Canvas.gameObject.transform.localPosition = new Vector3(hp_Canvas.gameObject.transform.localPosition.x, yHpCanvasDuringNight, hp_Canvas.gameObject.transform.localPosition.z);
        }
    }

    private void OnEnable()
    {
        // For example, a domeHealthModifier of 2 gives 7 HP, refilled each time the object is
        // enabled.
        maxHitPoints = 5 + GameController.domeHealthModifier;
        _currentHitPoints = maxHitPoints;
        this.hp_Canvas.gameObject.SetActive(true);

        // Only the time-0 layout is applied here. Other times keep their layout until the next day
        // change.
        if (GameController.currentTime == 0)
        {
            foreach (GameObject objectToBeUnable in objectsToBeUnableDuringDay)
            {
                objectToBeUnable.SetActive(false);
            }

            foreach (GameObject objectToBeUnable in objectsToBeUnableDuringNight)
            {
                if (isActive)
                {
                    objectToBeUnable.SetActive(true);
                }
            }

            hp_Canvas.gameObject.transform.localPosition = new Vector3(hp_Canvas.gameObject.transform.localPosition.x, yHpCanvasDuringDay, hp_Canvas.gameObject.transform.localPosition.z);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Each EnemyAttack object is destroyed on contact and costs exactly one HP.
        if (other.tag.Equals("EnemyAttack"))
        {
            Instantiate(HitMarker, other.transform.position, HitMarker.transform.rotation);
            Destroy(other.gameObject);
            TakeDamage();
        }
    }

    public void TakeDamage()
    {
        // Hits at zero HP are ignored, so the break sequence below runs only once.
        if(_currentHitPoints == 0)
        {
            return;
        }

        _currentHitPoints -= 1;
        hp_Canvas.UpdateCurrentHP(_currentHitPoints, maxHitPoints);

        if (_currentHitPoints == 0)
        {
            isActive = false;
            farmField.DisableForceFieldOnThisCamp();
            GameController.EnemiesChangeTarget(this);

            ExplosionFX.SetActive(true);

            IndicatorOBJ.SetActive(false);
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            this.hp_Canvas.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Applies the time-0 layout whatever the current time is, refills HP and marks the farm
    /// field's force field as on.
    /// </summary>
    public void ActivateThisForceField()
    {
        foreach (GameObject objectToBeUnable in objectsToBeUnableDuringDay)
        {
            objectToBeUnable.SetActive(false);
        }

        foreach (GameObject objectToBeUnable in objectsToBeUnableDuringNight)
        {
            objectToBeUnable.SetActive(true);
        }

        hp_Canvas.gameObject.transform.localPosition = new Vector3(hp_Canvas.gameObject.transform.localPosition.x, yHpCanvasDuringDay, hp_Canvas.gameObject.transform.localPosition.z);

        ExplosionFX.SetActive(false);
        isActive = true;
        maxHitPoints = 5 + GameController.domeHealthModifier;
        _currentHitPoints = maxHitPoints;
        hp_Canvas.SetMaxHP(_currentHitPoints);
        farmField.EnableForceFieldOnThisCamp();
    }

    /// <summary>
    /// Used after activation when loading. Max is recomputed, and the current HP is taken as given,
    /// with no clamping.
    /// </summary>
    public void SetCurrentHitPoints(int hitPoints)
    {
        _currentHitPoints = hitPoints;
        maxHitPoints = 5 + GameController.domeHealthModifier;
        hp_Canvas.SetMaxHP(maxHitPoints);
        hp_Canvas.UpdateCurrentHP(_currentHitPoints, maxHitPoints);
    }

    public bool IsFullHp()
    {
        return _currentHitPoints == maxHitPoints;
    }

    public void RecoverHp()
    {
        _currentHitPoints = maxHitPoints;
        hp_Canvas.RecoverHP(_currentHitPoints, maxHitPoints);
    }
}
