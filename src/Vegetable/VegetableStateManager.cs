/*
 * Drives one planted vegetable through its growth states and its day-based schedule. Awake
 * computes the ready day, the number of waterings, and watering days spaced evenly from the
 * planting day. NewDay runs the daily rules. A missed watering delays everything by a day, the
 * square dries on each watering day, the plant becomes ready once fully watered, and it is
 * destroyed when it dries out or spoils. WaterVegetableIfNeeded counts a watering and moves on to
 * the next scheduled day. CheckIfBuffs looks at the eight neighbouring squares, looks up pair
 * buffs and applies only the changes, of which only MoreHP has an effect here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Fields;

namespace Vegetable
{
    public class VegetableStateManager : MonoBehaviour
    {
        public VegetablePlantedState plantedState;
        public VegetableReadyState readyState;
        public VegetableAlmostReadyState almostReadyState;
        public VegetableDeadState deadState;

        /// <summary>
        /// Change this only through SwitchState, so that the exit and enter hooks run.
        /// </summary>
        public VegetableBaseState currentState;

        public Vegetable vegetable;
        public OverPlant overPlant;

        //Day stuffs
        public int _dayThatWasPlanted;
        /// <summary>
        /// Planting day plus the possibly shortened growth time. NewDay adds a day each time a
        /// watering day passes unwatered.
        /// </summary>
        [HideInInspector]
        public int _dayThatWillBeReady;
        /// <summary>
        /// Uses the raw daysToBeAlmostReady, with no biome or overgrowth reduction.
        /// </summary>
        public int _dayThatWillBeAlmostReady;
        /// <summary>
        /// Changed only in NewDay; watering checks compare it with _daySetToBeWatered.
        /// </summary>
        [HideInInspector]
        public int _currentDay;

        //Water stuffs
        public int
            _currentWater;
        /// <summary>
        /// Set when the plant becomes ready: that day plus daysToSpoil.
        /// </summary>
        [HideInInspector]
        public int _dayThatWillSpoil;
        public int _waterToBeReady;

        /// <summary>
        /// Next day on which a watering is due, taken from listInitialDaysSetToBeWatered.
        /// </summary>
        [HideInInspector]
        public int _daySetToBeWatered;
        /// <summary>
        /// Three days after the due watering day, or one day for defender plants. Reaching it short
        /// of water destroys the plant.
        /// </summary>
        [HideInInspector]
        public int _dayThatWillBeDry;

        /// <summary>
        /// Planned watering days, one per required watering. The whole list shifts by a day when a
        /// watering is missed.
        /// </summary>
        public List<int> listInitialDaysSetToBeWatered;

        /// <summary>
        /// Neighbour buffs currently applied, without duplicates or None.
        /// </summary>
        [HideInInspector]
        public List<VegetableBuff> currentBuffs;


        private void Awake()
        {
            // Must be set before GetNumberOfWaterToBeReady, which reads it.
            _currentDay = GameController.GetCurrentDay();

            vegetable = GetComponent<Vegetable>();

            plantedState = new VegetablePlantedState(vegetable);
            readyState = new VegetableReadyState(vegetable);
            almostReadyState = new VegetableAlmostReadyState(vegetable);
            deadState = new VegetableDeadState(vegetable);

            currentState = plantedState;

            // Entering the planted state happens before any of the schedule fields below are
            // computed.
            currentState.EnterState(this);

            _dayThatWasPlanted = GameController.GetCurrentDay();
            _dayThatWillBeReady = GetDayThatWillBeReady();
            _dayThatWillBeAlmostReady = _dayThatWasPlanted + vegetable.vegetableInformation.daysToBeAlmostReady;
            // Depends on _dayThatWillBeReady having been set on the line before.
            _waterToBeReady = GetNumberOfWaterToBeReady();

            //getting the days that the vegetable will be watered, and the days will be spread between the planted day and the ready day
            listInitialDaysSetToBeWatered = new List<int>();
            // Integer spacing. With 6 growth days and 3 waterings the gap is 2, so waterings fall
            // on the planting day, +2 and +4. _waterToBeReady must be at least 1, or the division
            // fails.
            int daysBetweenDayPlantedToBeReady = GetDaysToBeReady() / _waterToBeReady;
            for (int i = 0; i < _waterToBeReady; i++)
            {
                listInitialDaysSetToBeWatered.Add(_dayThatWasPlanted + (i * daysBetweenDayPlantedToBeReady));
            }

            // The first watering is due on the planting day itself.
            _daySetToBeWatered = listInitialDaysSetToBeWatered[0];
            _dayThatWillBeDry = _daySetToBeWatered + 3;
            
            if(vegetable.vegetableInformation.defenderPlant)
            {
                _dayThatWillBeDry = _daySetToBeWatered + 1;
            }

            // Shows the water prompt at once unless bloody soil or a rainstorm covers watering.
            if (!GameController.bloodySoil && GameController.currentBiome.weather.type != WeatherType.Rainstorm)
            {
                overPlant.NeedsWater(true, false);
            }
                
        }

        // Update is called once per frame
        void Update()
        {
            currentState.UpdateState(this);
        }

        public void SwitchState(VegetableBaseState state)
        {
            currentState.ExitState(this);

            currentState = state;

            state.EnterState(this);
        }
        /// <summary>
        /// Runs the day change. Dead plants are skipped.
        /// </summary>
        public void NewDay(int currentDay)
        {
            if(currentState == deadState)
            {
                return;
            }

            StartCoroutineCheckIfBuffs();

            // _currentDay still holds the day that just ended. If the square is still unwatered on
            // its watering day, growth is withheld and the schedule shifts by one.
            if (_currentDay == _daySetToBeWatered && vegetable.CurrentSquare.currentState == FarmSquare.FieldSlotState.PreparedClean)
            {
                //increases the day to be watered and the total dayThatWillBeReady by 1. As a punishment for not watering the vegetable
                _daySetToBeWatered += 1;
                _dayThatWillBeReady += 1;

                // Shifts every planned day, so later waterings keep their spacing.
                for (int i = 0; i < listInitialDaysSetToBeWatered.Count; i++)
                {
                    listInitialDaysSetToBeWatered[i] += 1;
                }
            }
            else
            {            
                vegetable.Grow();
            }

            _currentDay = currentDay;

            // On a new watering day a watered square dries back to clean and the prompt returns,
            // unless rain or bloody soil waters it.
            if (_currentDay == _daySetToBeWatered && vegetable.CurrentSquare.currentState == FarmSquare.FieldSlotState.PreparedWatered && !GameController.IsRainingOrBloodySoil())
            {
                vegetable.CurrentSquare.SwitchState(FarmSquare.FieldSlotState.PreparedClean);

                overPlant.NeedsWater(true, true);
            }
            
            // Becoming ready needs the exact ready day and every watering done. Planted on day 4
            // with a ready day of 6 and 2 waterings, it needs _currentWater == 2 on day 6.
            if ((currentState != readyState) && _currentDay == _dayThatWillBeReady && _currentWater == _waterToBeReady)
            {
                SwitchState(readyState);

                if (vegetable.CurrentSquare.currentState == FarmSquare.FieldSlotState.PreparedWatered)
                {
                    vegetable.CurrentSquare.SwitchState(FarmSquare.FieldSlotState.PreparedClean);
                }

                overPlant.IsReady(true);
                _dayThatWillSpoil = _currentDay + vegetable.vegetableInformation.daysToSpoil;
                return;
            }

            // Reaching the dry day before all waterings are done destroys the plant.
            if ((currentState != readyState) && _currentWater < _waterToBeReady && _currentDay == _dayThatWillBeDry)
            {
                StartCoroutine(DestroyThisSpoiledVegetableOnANewDay());
                return;
            }

            if ((currentState == readyState) && _currentDay == _dayThatWillSpoil)
            {
                StartCoroutine(DestroyThisSpoiledVegetableOnANewDay());
            }
        }

        /// <summary>
        /// Returns true only if a due watering was counted. With a schedule of 10, 12, 14, watering
        /// on day 10 makes _currentWater 1, the next due day 12 and the dry day 15.
        /// </summary>
        public bool WaterVegetableIfNeeded()
        {
            if (_currentDay == _daySetToBeWatered && _currentWater < _waterToBeReady)
            {
                _currentWater++;

                if (_currentWater < _waterToBeReady)
                {
                    _daySetToBeWatered = listInitialDaysSetToBeWatered[_currentWater];
                    _dayThatWillBeDry = _daySetToBeWatered + 3;
                    if (vegetable.vegetableInformation.defenderPlant)
                    {
                        _dayThatWillBeDry = _daySetToBeWatered + 1;
                    }
                }

                overPlant.NeedsWater(false, true);
                return true;
            }

            return false;
        }


        /// <summary>
        /// After 0.2 s it spawns the destroyed prefab at height 1, dirties the square, unregisters
        /// the plant and destroys its object.
        /// </summary>
        private IEnumerator DestroyThisSpoiledVegetableOnANewDay()
        {
            yield return new WaitForSeconds(0.2f);

            if (vegetable != null && vegetable.DestroyedPrefab != null)
            {
                Instantiate(vegetable.DestroyedPrefab, new Vector3(this.transform.position.x, 1 ,this.transform.position.z), vegetable.DestroyedPrefab.transform.rotation);
            }

            vegetable.CurrentSquare.SwitchState(FarmSquare.FieldSlotState.PreparedDirty);
            GameController.RemoveVegetable(this);

            Destroy(vegetable.gameObject);
        }

        public void StartCoroutineCheckIfBuffs(bool isCloseVeg = false, float time = 0.09f)
        {
            StartCoroutine(CheckIfBuffs(isCloseVeg, time));
        }

        /// <summary>
        /// After the delay it collects vegetables from up to eight neighbouring squares, with
        /// bounds checked against the grid's dimensions 0 (x) and 1 (y). It then compares the buffs
        /// they grant with currentBuffs and applies only what was added or removed.
        /// </summary>
        public IEnumerator CheckIfBuffs(bool isCloseVeg = false, float time = 0.09f)
        {
            yield return new WaitForSeconds(time);

            Vector2 indexInFarm = vegetable.CurrentSquare.indexInField;

            List<Vegetable> _closeVegetables = new List<Vegetable>();

            if (indexInFarm.x > 0)
            {
                FarmSquare closeFarmSquare = vegetable.CurrentSquare.farmField.currentGrid[(int)indexInFarm.x - 1, (int)indexInFarm.y].GetComponent<FarmSquare>();
                if (closeFarmSquare && closeFarmSquare._currentVegetable != null)
                {
                    _closeVegetables.Add(closeFarmSquare._currentVegetable);
                }
            }

            if (indexInFarm.x < vegetable.CurrentSquare.farmField.currentGrid.GetLength(0) - 1)
            {
                FarmSquare closeFarmSquare = vegetable.CurrentSquare.farmField.currentGrid[(int)indexInFarm.x + 1, (int)indexInFarm.y].GetComponent<FarmSquare>();
                if (closeFarmSquare && closeFarmSquare._currentVegetable != null)
                {
                    _closeVegetables.Add(closeFarmSquare._currentVegetable);
                }
            }

            //bottom square
            if (indexInFarm.y > 0)
            {
                FarmSquare closeFarmSquare = vegetable.CurrentSquare.farmField.currentGrid[(int)indexInFarm.x, (int)indexInFarm.y - 1].GetComponent<FarmSquare>();
                if (closeFarmSquare && closeFarmSquare._currentVegetable != null)
                {
                    _closeVegetables.Add(closeFarmSquare._currentVegetable);
                }
            }
            //top square
            if (indexInFarm.y < vegetable.CurrentSquare.farmField.currentGrid.GetLength(1) - 1)
            {
                FarmSquare closeFarmSquare = vegetable.CurrentSquare.farmField.currentGrid[(int)indexInFarm.x, (int)indexInFarm.y + 1].GetComponent<FarmSquare>();
                if (closeFarmSquare && closeFarmSquare._currentVegetable != null)
                {
                    _closeVegetables.Add(closeFarmSquare._currentVegetable);
                }
            }

            //bottom left square
            if (indexInFarm.x > 0 && indexInFarm.y > 0)
            {
                FarmSquare closeFarmSquare = vegetable.CurrentSquare.farmField.currentGrid[(int)indexInFarm.x - 1, (int)indexInFarm.y - 1].GetComponent<FarmSquare>();
                if (closeFarmSquare && closeFarmSquare._currentVegetable != null)
                {
                    _closeVegetables.Add(closeFarmSquare._currentVegetable);
                }
            }


            //top left square
            if (indexInFarm.x > 0 && indexInFarm.y < vegetable.CurrentSquare.farmField.currentGrid.GetLength(1) - 1)
            {
                FarmSquare closeFarmSquare = vegetable.CurrentSquare.farmField.currentGrid[(int)indexInFarm.x - 1, (int)indexInFarm.y + 1].GetComponent<FarmSquare>();
                if (closeFarmSquare && closeFarmSquare._currentVegetable != null)
                {
                    _closeVegetables.Add(closeFarmSquare._currentVegetable);
                }
            }


            //bottom right square
            if (indexInFarm.x < vegetable.CurrentSquare.farmField.currentGrid.GetLength(0) - 1 && indexInFarm.y > 0)
            {
                FarmSquare closeFarmSquare = vegetable.CurrentSquare.farmField.currentGrid[(int)indexInFarm.x + 1, (int)indexInFarm.y - 1].GetComponent<FarmSquare>();
                if (closeFarmSquare && closeFarmSquare._currentVegetable != null)
                {
                    _closeVegetables.Add(closeFarmSquare._currentVegetable);
                }
            }

            //top right square
            if (indexInFarm.x < vegetable.CurrentSquare.farmField.currentGrid.GetLength(0) - 1 && indexInFarm.y < vegetable.CurrentSquare.farmField.currentGrid.GetLength(1) - 1)
            {
                FarmSquare closeFarmSquare = vegetable.CurrentSquare.farmField.currentGrid[(int)indexInFarm.x + 1, (int)indexInFarm.y + 1].GetComponent<FarmSquare>();
                if (closeFarmSquare && closeFarmSquare._currentVegetable != null)
                {
                    _closeVegetables.Add(closeFarmSquare._currentVegetable);
                }
            }

            List<BuffVegetableDatabaseEntry> buffs = new List<BuffVegetableDatabaseEntry>();

            foreach (Vegetable close in _closeVegetables)
            {
                //this verification is so we dont use the update from the close vegetable on the vegetable that called this 2 frames before
                //especially important for like stuffs
                if (!isCloseVeg)
                {
                    // The recheck is passed isCloseVeg true, so a neighbour does not call back,
                    // which keeps this to one level.
                    close._vegetableStateManager.StartCoroutineCheckIfBuffs(true, 0);
                }


                BuffVegetableDatabaseEntry buf = GameController.databasesController.GetBuffVegetableByVegetableAndCloseVegetable(vegetable.vegetableInformation,
                    close.vegetableInformation);
                if (buf)
                {
                    buffs.Add(buf);
                }
            }

            // Collapses repeated buffs and drops None, so each buff counts once however many
            // neighbours grant it.
            List<VegetableBuff> newBuffsListThatWontDuplicate = new List<VegetableBuff>();

            foreach (BuffVegetableDatabaseEntry buff in buffs)
            {
                if(buff.buff != VegetableBuff.None && !newBuffsListThatWontDuplicate.Contains(buff.buff))
                {
                    newBuffsListThatWontDuplicate.Add(buff.buff);
                }
            }

            List<VegetableBuff> currentBuffsThatNeedToBeRemoved = new List<VegetableBuff>();

            foreach(VegetableBuff currentBuff in currentBuffs)
            {
                if(!newBuffsListThatWontDuplicate.Contains(currentBuff))
                {
                    currentBuffsThatNeedToBeRemoved.Add(currentBuff);
                }
            }


            
            List<VegetableBuff> newBuffsThatNeedToBeApplied = new List<VegetableBuff>();

            foreach (VegetableBuff newBuff in newBuffsListThatWontDuplicate)
            {
                if (!currentBuffs.Contains(newBuff))
                {
                    newBuffsThatNeedToBeApplied.Add(newBuff);
                }
            }

            // currentBuffs is replaced only after both differences are computed from its old
            // contents.
            currentBuffs.Clear();
            currentBuffs.AddRange(newBuffsListThatWontDuplicate);

            foreach (VegetableBuff buff in currentBuffsThatNeedToBeRemoved)
            {
                switch (buff)
                {
                    case VegetableBuff.MoreHP:

                        //check if current hp is equal to max hp, for when the plant is dying and gets the buff removed.. so it wont get negative hp
                        if (vegetable._currentHitPoints > 1 && vegetable._maxHitPoints > 1)
                        {
                            // Reverses the +1 of MoreHP; the > 1 check stops either value from
                            // reaching zero or below.
                            vegetable._currentHitPoints--;
                            vegetable._maxHitPoints--;
                            vegetable.hp_Canvas.UpdateCurrentHPBuffs(vegetable._currentHitPoints, vegetable._maxHitPoints);
                        }

                        break;
                    // These buffs change nothing in this method.
                    case VegetableBuff.LessWater:
                        break;
                    case VegetableBuff.DoubleDrops:
                        break;
                    case VegetableBuff.LessDaysToBeReady:
                        break;
                }
            }

            foreach (VegetableBuff buff in newBuffsThatNeedToBeApplied)
            {
                switch (buff)
                {
                    // Raises current and maximum hit points by one and refreshes the HP display.
                    case VegetableBuff.MoreHP:
                        vegetable._currentHitPoints += 1;
                        vegetable._maxHitPoints += 1;
                        vegetable.hp_Canvas.UpdateCurrentHPBuffs(vegetable._currentHitPoints, vegetable._maxHitPoints);
                        break;
                    case VegetableBuff.LessWater:
                        break;
                    case VegetableBuff.DoubleDrops:
                        break;
                    case VegetableBuff.LessDaysToBeReady:
                        break;
                }
            }
        }

        /// <summary>
        /// Planting day plus daysToBeReady, minus the biome value when it is smaller than the
        /// growth time, then minus 1 under overgrowth if more than a day remains. For example,
        /// planted on day 4 with 5 days and a biome value of 2 gives 7, and overgrowth makes it 6.
        /// </summary>
        private int GetDayThatWillBeReady()
        {
            int dayThatWillBeReady = _dayThatWasPlanted + vegetable.vegetableInformation.daysToBeReady;

            if (GameController.currentBiome.positiveModifier == BiomeModifier.PlantsGrowFaster && vegetable.vegetableInformation.daysToBeReady > GameController.currentBiome.positiveModifierValue)
            {
                dayThatWillBeReady -= GameController.currentBiome.positiveModifierValue;
            }

            if(GameController.overgrowth && (dayThatWillBeReady - GameController.currentDay) > 1)
            {
                dayThatWillBeReady = dayThatWillBeReady - 1;
            }

            return dayThatWillBeReady;
        }

        /// <summary>
        /// Caps the waterings at the number of days left until ready. With ready day 6, current day
        /// 4 and waterAmount 3, the result is 2.
        /// </summary>
        private int GetNumberOfWaterToBeReady()
        {
            int numberOfWaterToBeReady = vegetable.vegetableInformation.waterAmount;

            int daysWithoutWater = _dayThatWillBeReady - _currentDay;

            if (vegetable.vegetableInformation.waterAmount > daysWithoutWater)
            {
                numberOfWaterToBeReady = daysWithoutWater;
            }

            return numberOfWaterToBeReady;
        }

        /// <summary>
        /// Growth time with the same biome and overgrowth reductions, given as a duration. Awake
        /// uses it to space the watering days.
        /// </summary>
        public int GetDaysToBeReady()
        {
            int daysToBeReady = vegetable.vegetableInformation.daysToBeReady;

            if (GameController.currentBiome.positiveModifier == BiomeModifier.PlantsGrowFaster && vegetable.vegetableInformation.daysToBeReady > GameController.currentBiome.positiveModifierValue)
            {
                daysToBeReady -= GameController.currentBiome.positiveModifierValue;
            }

            if(GameController.overgrowth && daysToBeReady > 1)
            {
                daysToBeReady = daysToBeReady - 1;
            }

            return daysToBeReady;
        }

        /// <summary>
        /// Shows the water prompt only when today is the due day and waterings remain, and hides it
        /// otherwise.
        /// </summary>
        public void VerifyIfNeedsWater()
        {
            if (_currentDay == _daySetToBeWatered && _currentWater < _waterToBeReady)
            {
                overPlant.NeedsWater(true, true);
            }
            else
            {
                overPlant.NeedsWater(false, true);
            }
        }
    }
}
