/*
 * Shows health as two overlaid sliders plus a row of tick marks, one per point of maximum health.
 * On damage, sliderHP drops at once and sliderAnim slides down to it; on healing, sliderAnim jumps
 * up and sliderHP slides up to it. Update drives whichever animation is flagged. Every public
 * update returns early while GameController.showUI is false. SetMaxHP must run first, since the
 * other methods reuse listBars and compare against maxHP; any call with a new max rebuilds the
 * ticks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HP_Canvas : MonoBehaviour
{
    public GameObject imageHP;
    public Transform layout;
    private List<GameObject> hp_items = null;

    public GameObject gridBar;
    public GameObject gridSemiBar;
    public Transform gridLayout;
    public Slider sliderHP;
    public Slider sliderAnim;
    /// <summary>
    /// Tick objects spawned under gridLayout, destroyed and rebuilt whenever the maximum changes.
    /// </summary>
    private List<GameObject> listBars = null;
    /// <summary>
    /// Last maximum applied; each update compares its max argument with this to decide whether to
    /// rebuild ticks.
    /// </summary>
    public int maxHP = 0;

    /// <summary>
    /// Selects the animation Update runs; isGrowing is tested first, so it wins if both are set.
    /// </summary>
    private bool isGrowing = false, isDecresing = false;
    /// <summary>
    /// pct is the Lerp parameter between start and end, moved by deltaTime/time each frame, so a
    /// full sweep takes time seconds (0.5).
    /// </summary>
    private float pct = -1f, start = -1f, end = -1f, time = 0.5f;

    void Update()
    {
        if (isGrowing)
        {
            // Growth runs only while the lagging sliderHP is below sliderAnim; otherwise the else
            // branch stops it.
            if ((sliderHP.value) < (sliderAnim.value))
            {
                pct += Time.deltaTime / time;
                sliderHP.value = Mathf.Lerp(start, end, pct);
                // Values under 1 are snapped to 0, yet growth still advances because the next
                // value comes from pct, not from the slider.
                if ((sliderHP.value) < 1)
                {
                    sliderHP.value = 0f;
                }

                // Growth ends when the two sliders become exactly equal.
                if ((sliderAnim.value) == (sliderHP.value))
                {
                    // Mathf.Lerp clamps pct to 1, so once pct reaches 1 the value equals end
                    // exactly and this check succeeds.
                    isGrowing = false;
                }
            }
            else
            {
                isGrowing = false;
            }
        }
        else if (isDecresing)
        {
            if ((sliderHP.value) < (sliderAnim.value))
            {
                // pct counts down from 1, so sliderAnim moves from its old value (end) toward the
                // new health (start); at pct 0 the clamped Lerp gives start exactly, ending the
                // animation.
                pct -= Time.deltaTime / time;
                sliderAnim.value = Mathf.Lerp(start, end, pct);
                if ((sliderAnim.value) == (sliderHP.value))
                {
                    isDecresing = false;
                }
            }
        }
    }

    public void SetMaxHP(int max_hp)
    {
        if (!GameController.showUI)
        {
            return;
        }

        //Destroy list of
        if (listBars != null && listBars.Count > 0)
        {
            for (int i = listBars.Count - 1; i >= 0; i--)
            {
                Destroy(listBars[i]);
            }
        }
        listBars = new List<GameObject>();
        // Each maximum is set before its value because Slider clamps value to its current range.
        sliderHP.maxValue = max_hp;
        sliderHP.value = max_hp;
        sliderAnim.maxValue = max_hp;
        sliderAnim.value = max_hp;
        maxHP = max_hp;
        // Builds max_hp - 1 dividers, every fifth a full bar: for 12 HP, i = 5 and 10 use gridBar
        // and the other nine use gridSemiBar.
        for (int i = 1; i < max_hp; i++)
        {
            if (i % 5 == 0)
            {
                GameObject hp = Instantiate(gridBar, gridLayout);
                hp.SetActive(true);
                listBars.Add(hp);
            }
            else
            {
                GameObject hp = Instantiate(gridSemiBar, gridLayout);
                hp.SetActive(true);
                listBars.Add(hp);
            }
        }
    }
    public void UpdateCurrentHP(int currentHP, int max, bool openingFromSave = false)
    {
        if (!GameController.showUI)
        {
            return;
        }
        // A loaded save sets both sliders directly, with no animation.
        if (openingFromSave == true)
        {
            if (max != maxHP)
            {
                sliderHP.maxValue = max;
                sliderAnim.maxValue = max;
                sliderHP.value = currentHP;
                sliderAnim.value = currentHP;
                maxHP = max;
                //Destroy list of
                for (int i = listBars.Count - 1; i >= 0; i--)
                {
                    Destroy(listBars[i]);
                }
                listBars.Clear();
                for (int i = 1; i < max; i++)
                {
                    if (i % 5 == 0)
                    {
                        GameObject hp = Instantiate(gridBar, gridLayout);
                        hp.SetActive(true);
                        listBars.Add(hp);
                    }
                    else
                    {
                        GameObject hp = Instantiate(gridSemiBar, gridLayout);
                        hp.SetActive(true);
                        listBars.Add(hp);
                    }
                }
            }
            else
            {
                sliderHP.value = currentHP;
                sliderAnim.value = currentHP;
            }
        }
        else
        {
            if (max != maxHP)
            {
                sliderHP.maxValue = max;
                sliderAnim.maxValue = max;
                sliderHP.value = currentHP;

                // Damage: sliderHP drops now, and sliderAnim trails from the old value (pct 1)
                // down to currentHP (pct 0).
                isGrowing = false;
                isDecresing = true;
                pct = 1f;
                start = currentHP;
                // Read after maxValue changed, so if the maximum shrank this is the old value
                // clamped to the new range.
                end = sliderAnim.value;

                maxHP = max;

                //Destroy list of
                for (int i = listBars.Count - 1; i >= 0; i--)
                {
                    Destroy(listBars[i]);
                }
                listBars.Clear();
                for (int i = 1; i < max; i++)
                {
                    if (i % 5 == 0)
                    {
                        GameObject hp = Instantiate(gridBar, gridLayout);
                        hp.SetActive(true);
                        listBars.Add(hp);
                    }
                    else
                    {
                        GameObject hp = Instantiate(gridSemiBar, gridLayout);
                        hp.SetActive(true);
                        listBars.Add(hp);
                    }
                }
            }
            else
            {
                sliderHP.value = currentHP;
                pct = 1f;
                start = currentHP;
                end = sliderAnim.value;
                isGrowing = false;
                isDecresing = true;
            }
        }
    }
    public void MenosUm()
    {
        // Lowers health by one point with the max fixed at 20; when maxHP is not 20 this also
        // rebuilds the ticks.
        UpdateCurrentHP((int)sliderHP.value - 1, 20);
    }
    public void MaisUm()
    {
        // Raises health by one point through RecoverHP, with the same fixed max of 20.
        RecoverHP((int)sliderHP.value + 1, 20);
    }

    /// <summary>
    /// Sets health without animation; when the max is unchanged only sliderHP moves, leaving
    /// sliderAnim and any running animation as they were.
    /// </summary>
    public void UpdateCurrentHPBuffs(int currentHP, int max)
    {

        if (!GameController.showUI)
        {
            return;
        }

        if (max != maxHP)
        {
            sliderHP.maxValue = max;
            sliderAnim.maxValue = max;
            sliderHP.value = currentHP;
            sliderAnim.value = currentHP;


            maxHP = max;

            //Destroy list of
            for (int i = listBars.Count - 1; i >= 0; i--)
            {
                Destroy(listBars[i]);
            }
            listBars.Clear();

            for (int i = 1; i < max; i++)
            {
                if (i % 5 == 0)
                {
                    GameObject hp = Instantiate(gridBar, gridLayout);
                    hp.SetActive(true);
                    listBars.Add(hp);
                }
                else
                {
                    GameObject hp = Instantiate(gridSemiBar, gridLayout);
                    hp.SetActive(true);
                    listBars.Add(hp);
                }
            }
        }
        else
        {
            sliderHP.value = currentHP;
        }
    }

    /// <summary>
    /// Healing: sliderAnim jumps to currentHP and Update grows sliderHP from its current value
    /// toward it, with pct running from 0 to 1. isDecresing is not cleared, but isGrowing takes
    /// priority in Update.
    /// </summary>
    public void RecoverHP(int currentHP, int max)
    {

        if (!GameController.showUI)
        {
            return;
        }

        if (max != maxHP)
        {
            sliderHP.maxValue = max;
            sliderAnim.maxValue = max;
            sliderAnim.value = currentHP;

            isGrowing = true;
            pct = 0f;
            start = sliderHP.value;
            end = currentHP;

            maxHP = max;

            //Destroy list of
            for (int i = listBars.Count - 1; i >= 0; i--)
            {
                Destroy(listBars[i]);
            }
            listBars.Clear();

            for (int i = 1; i < max; i++)
            {
                if (i % 5 == 0)
                {
                    GameObject hp = Instantiate(gridBar, gridLayout);
                    hp.SetActive(true);
                    listBars.Add(hp);
                }
                else
                {
                    GameObject hp = Instantiate(gridSemiBar, gridLayout);
                    hp.SetActive(true);
                    listBars.Add(hp);
                }
            }
        }
        else
        {
            sliderAnim.value = (float)currentHP;
            pct = 0f;
            start = sliderHP.value;
            end = (float)currentHP;
            isGrowing = true;
        }
    }
}
