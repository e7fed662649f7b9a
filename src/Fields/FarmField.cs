/*
 * Builds and tracks one rectangular farm grid of square prefabs, and keeps the field in
 * GameController's field list for its lifetime. On a new game, Start lays out the grid and
 * randomly marks some squares prepared and some hidden. On a loaded game, DeserializeFarmFiled
 * rebuilds the grid from the FarmFieldSerializable that GetFarmFieldSerializable produces. A camp
 * field keeps its centre square (1,1) free for a force-field tower, while other fields hide the
 * tower props. When a vegetable disappears, CheckBuffsWhenVegetableDisappears asks the vegetables
 * around it to recheck their buffs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vegetable;

namespace Fields
{
    public class FarmField : MonoBehaviour
    {
        public int id;

        /// <summary>
        /// Grid size. currentGrid is indexed [row, column], so the first index runs up to numRow.
        /// </summary>
        public int numCol;
        public int numRow;

        public float xSpacing;
        public float zSpacing;

        public GameObject farmingSquare;
        public GameObject[,] currentGrid;

        [MyBox.SeparatorAttribute("Force Field")]
        public GameObject forceField;
        public GameObject domeCrystal;
        public GameObject dirtRock;
        public GameObject dirtCircle;
        /// <summary>
        /// True while this camp's force field is up. EnableForceFieldOnThisCamp sets it, and the
        /// dome clears it through DisableForceFieldOnThisCamp when its HP reaches zero.
        /// </summary>
        public bool hasForceFieldActivated = false;
        /// <summary>
        /// Marks a camp: square (1,1) is reserved for the tower, and the tower, dome crystal and
        /// dirt props stay visible only when this is true.
        /// </summary>
        public bool campWithForceField;
        public ForceFieldTower forceFieldTowerScript;
        private float _farmingSquareScale;
        private float _thisSquareScale;

        /// <summary>
        /// Number of squares made PreparedDirty and hidden on a new game. Start changes these to 4
        /// and 0 in Pacifist mode, before the grid is built.
        /// </summary>
        public int startingFieldsAvailable = 2;
        public int startingFieldsUnusable = 4;

        private void Start()
        {
            // Allocated from the inspector dimensions. DeserializeFarmFiled writes into this
            // array, so Start has to run before it.
            currentGrid = new GameObject[numRow, numCol];

            _farmingSquareScale = farmingSquare.transform.localScale.x;
            _thisSquareScale = transform.localScale.x - transform.localScale.x;

            GameController.listOfFarmFields.Add(this);

            if (GameController.GameMode == GameMode.Pacifist)
            {
                startingFieldsAvailable = 4;
                startingFieldsUnusable = 0;
            }

            // A fresh grid is built only when there is no save or the save holds no fields.
            // Otherwise the squares come from DeserializeFarmFiled.
            if (SaveStateBehaviour.instance == null || SaveStateBehaviour.instance.gameStateSave.listOfFarmFields.Count == 0)
            {
                InstantiateGrid();
                CreateAvailableUnusableSlots();
            }

            // Paired with the unsubscribe in OnDestroy.
            GameController.OnDaytimeChanged += OnDayTimeChanged;
        }

        private void OnDayTimeChanged(int time)
        {
        }

        public void InstantiateGrid()
        {
            for (int i = 0; i < numRow; i++)
            {
                for (int j = 0; j < numCol; j++)
                {
                    GameObject gameObject = Instantiate(farmingSquare, this.transform);

                    // The row index maps to local x and the column to local z, both scaled by
                    // xSpacing, then lowered by 0.4. For example, i=2, j=1, xSpacing=1.5 gives (3,
                    // -0.4, 1.5).
                    gameObject.transform.localPosition = new Vector3(i, 0, j) * xSpacing + new Vector3(0, -0.4f, 0);
                    currentGrid[i, j] = gameObject;

                    FarmSquare farmSquare = gameObject.GetComponent<FarmSquare>();
                    farmSquare.farmField = this;
                    // Each square keeps a link back to this field and its (row, column) index,
                    // which neighbour lookups and saving read.
                    farmSquare.indexInField = new Vector2(i, j);
                }
            }
        }

        public void CreateAvailableUnusableSlots()
        {
            int count = 0;

            // Random picks repeat until startingFieldsAvailable squares have turned from
            // UnpreparedAvailable to PreparedDirty. A pick at (1,1) or on a square already changed
            // just retries, so the grid must hold that many eligible squares for the loop to end.
            while (count < startingFieldsAvailable)
            {
                int randColumn = Random.Range(0, numCol);
                int randRow = Random.Range(0, numRow);

                FarmSquare farmSquare = currentGrid[randRow, randColumn].GetComponent<FarmSquare>();

                if(farmSquare.indexInField.x == 1 && farmSquare.indexInField.y == 1)
                {
                    continue;
                }

                if (farmSquare.currentState == FarmSquare.FieldSlotState.UnpreparedAvailable)
                {
                    farmSquare.SwitchState(FarmSquare.FieldSlotState.PreparedDirty);
                    count += 1;
                }
            }

            int count2 = 0;

            // A camp reserves (1,1) by hiding it and counting it toward the unusable total. With 4
            // unusable, only 3 more are hidden at random. With 0 (Pacifist), count2 already
            // exceeds the target and no others are hidden.
            if (campWithForceField)
            {
                FarmSquare farmSquare = currentGrid[1,1].GetComponent<FarmSquare>();

                if(farmSquare.currentState == FarmSquare.FieldSlotState.UnpreparedAvailable)
                {
                    farmSquare.SwitchState(FarmSquare.FieldSlotState.UnpreparedUnavailable);
                    farmSquare.gameObject.SetActive(false);
                    count2 += 1;
                }
            }
            else
            {
                // A non-camp field turns off the tower's script, its collider, the crystal and the
                // optional dirt props.
                if (dirtRock)
                {
                    dirtRock.SetActive(false);
                }

                if (dirtCircle)
                {
                    dirtCircle.SetActive(false);
                }

                domeCrystal.SetActive(false);
                forceFieldTowerScript.enabled = false;
                forceFieldTowerScript.gameObject.GetComponent<Collider>().enabled = false;
            }              

            // Same retry rule as the first loop. Chosen squares become UnpreparedUnavailable and
            // are deactivated, but they stay in currentGrid.
            while (count2 < startingFieldsUnusable)
            {
                int randColumn = Random.Range(0, numCol);
                int randRow = Random.Range(0, numRow);

                FarmSquare farmSquare = currentGrid[randRow, randColumn].GetComponent<FarmSquare>();

                if(farmSquare.currentState == FarmSquare.FieldSlotState.UnpreparedAvailable)
                {
                    farmSquare.SwitchState(FarmSquare.FieldSlotState.UnpreparedUnavailable);
                    farmSquare.gameObject.SetActive(false);
                    count2 += 1;
                }                
            }
        }

        /// <summary>
        /// Collects the vegetables on up to eight neighbouring squares and asks each to recheck its
        /// buffs. Here x is the row and y the column of indexInField. Bounds checks drop neighbours
        /// past the edges, so corner (0,0) looks only at (1,0), (0,1) and (1,1).
        /// </summary>
        public void CheckBuffsWhenVegetableDisappears(FarmSquare farmSquare)
        {
            Vector2 vegetableSlotIndex = farmSquare.indexInField;

            List<Vegetable.Vegetable> vegetablesAffected = new List<Vegetable.Vegetable>();

            if(vegetableSlotIndex.x > 0)
            {
                FarmSquare leftVegetable = farmSquare.farmField.currentGrid[(int)vegetableSlotIndex.x - 1, (int)vegetableSlotIndex.y].GetComponent<FarmSquare>();

                // Unity's bool conversion also skips a square whose FarmSquare component is
                // missing.
                if(leftVegetable && leftVegetable._currentVegetable != null)
                {
                    vegetablesAffected.Add(leftVegetable._currentVegetable);
                }
            }

            if (vegetableSlotIndex.x < (farmSquare.farmField.currentGrid.GetLength(0) - 1))
            {
                FarmSquare rightVegetable = farmSquare.farmField.currentGrid[(int)vegetableSlotIndex.x + 1, (int)vegetableSlotIndex.y].GetComponent<FarmSquare>();

                if (rightVegetable && rightVegetable._currentVegetable != null)
                {
                    vegetablesAffected.Add(rightVegetable._currentVegetable);
                }
                    
            }

            if (vegetableSlotIndex.y > 0)
            {
                FarmSquare upVegetable = farmSquare.farmField.currentGrid[(int)vegetableSlotIndex.x, (int)vegetableSlotIndex.y - 1].GetComponent<FarmSquare>();

                if (upVegetable && upVegetable._currentVegetable != null)
                {
                    vegetablesAffected.Add(upVegetable._currentVegetable);
                }
            }

            if (vegetableSlotIndex.y < (farmSquare.farmField.currentGrid.GetLength(1) - 1))
            {
                FarmSquare downVegetable = farmSquare.farmField.currentGrid[(int)vegetableSlotIndex.x, (int)vegetableSlotIndex.y + 1].GetComponent<FarmSquare>();

                if (downVegetable && downVegetable._currentVegetable != null)
                {
                    vegetablesAffected.Add(downVegetable._currentVegetable);
                }
            }

            if (vegetableSlotIndex.x > 0 && vegetableSlotIndex.y > 0)
            {
                FarmSquare upLeft = farmSquare.farmField.currentGrid[(int)vegetableSlotIndex.x - 1, (int)vegetableSlotIndex.y - 1].GetComponent<FarmSquare>();

                if(upLeft && upLeft._currentVegetable != null)
                {
                    vegetablesAffected.Add(upLeft._currentVegetable);
                }
            }

            if (vegetableSlotIndex.x > 0 && vegetableSlotIndex.y < (farmSquare.farmField.currentGrid.GetLength(1) - 1))
            {
                FarmSquare downLeft = farmSquare.farmField.currentGrid[(int)vegetableSlotIndex.x - 1, (int)vegetableSlotIndex.y + 1].GetComponent<FarmSquare>();

                if(downLeft && downLeft._currentVegetable != null)
                {
                    vegetablesAffected.Add(downLeft._currentVegetable);
                }
            }

            if (vegetableSlotIndex.x < (farmSquare.farmField.currentGrid.GetLength(0) - 1) && vegetableSlotIndex.y > 0)
            {
                FarmSquare upRight = farmSquare.farmField.currentGrid[(int)vegetableSlotIndex.x + 1, (int)vegetableSlotIndex.y - 1].GetComponent<FarmSquare>();

                if(upRight && upRight._currentVegetable != null)
                {
                    vegetablesAffected.Add(upRight._currentVegetable);
                }

            }

            if (vegetableSlotIndex.x < (farmSquare.farmField.currentGrid.GetLength(0) - 1) && vegetableSlotIndex.y < (farmSquare.farmField.currentGrid.GetLength(1) - 1))
            {
                FarmSquare downRight = farmSquare.farmField.currentGrid[(int)vegetableSlotIndex.x + 1, (int)vegetableSlotIndex.y + 1].GetComponent<FarmSquare>();

                if(downRight && downRight._currentVegetable != null)
                {
                    vegetablesAffected.Add(downRight._currentVegetable);
                }
            }

            foreach(Vegetable.Vegetable vegetable in vegetablesAffected)
            {
                // Each neighbour rechecks with isCloseVeg set, after 0.09 s.
                vegetable._vegetableStateManager.StartCoroutineCheckIfBuffs(isCloseVeg: true, time: 0.09f);
            }           
        }

        public FarmFieldSerializable GetFarmFieldSerializable()
        {
            // Captures the field settings and the dome's current HP, then adds one entry per grid
            // cell that holds a FarmSquare, tagged with its row and column.
            FarmFieldSerializable farmFieldSerializable = new FarmFieldSerializable
            {
                id = id,
                numCols = numCol,
                numRows = numRow,
                xSpacing = xSpacing,
                zSpacing = zSpacing,
                forceFieldActivated = hasForceFieldActivated,
                campWithForceField = campWithForceField,
                forceFieldHp = forceField.GetComponent<ForceField>()._currentHitPoints,

                listFarmSquares = new List<FarmSquareSerializable>()
            };

            for (int i = 0; i < numRow; i++)
            {
                for (int j = 0; j < numCol; j++)
                {
                    // Empty cells are skipped, so the saved list can hold fewer than numRow ×
                    // numCol entries.
                    if (currentGrid[i,j] != null  && currentGrid[i,j].GetComponent<FarmSquare>() != null)
                    {
                        FarmSquareSerializable farmSquareSerializable = currentGrid[i,j].GetComponent<FarmSquare>().GetFarmSquareSerializable();
                        farmSquareSerializable.col = j;
                        farmSquareSerializable.row = i;

                        farmFieldSerializable.listFarmSquares.Add(farmSquareSerializable);
                    }
                    
                }
            }

            return farmFieldSerializable;
        }

        /// <summary>
        /// Rebuilds the grid from a save, taking the dimensions from it first. Each square is
        /// matched by row and column with FirstOrDefault, which yields null for a cell that has no
        /// saved entry.
        /// </summary>
        public void DeserializeFarmFiled(FarmFieldSerializable farmFieldSerializable)
        {
            this.id = farmFieldSerializable.id;
            this.numCol = farmFieldSerializable.numCols;
            this.numRow = farmFieldSerializable.numRows;
            this.xSpacing = farmFieldSerializable.xSpacing;
            this.zSpacing = farmFieldSerializable.zSpacing;
            this.campWithForceField = farmFieldSerializable.campWithForceField;
            this.hasForceFieldActivated = farmFieldSerializable.forceFieldActivated;
            this.forceField.GetComponent<ForceField>()._currentHitPoints = farmFieldSerializable.forceFieldHp;


            for (int i = 0; i < numRow; i++)
            {
                for (int j = 0; j < numCol; j++)
                {
                    GameObject gameObject = Instantiate(farmingSquare, this.transform);

                    gameObject.transform.localPosition = new Vector3(i, 0, j) * xSpacing + new Vector3(0, -0.4f, 0);
                    currentGrid[i, j] = gameObject;

                    currentGrid[i, j].GetComponent<FarmSquare>().farmField = this;
                    currentGrid[i, j].GetComponent<FarmSquare>().indexInField = new Vector2(i, j);
                    currentGrid[i, j].GetComponent<FarmSquare>().DeserializeFarmSquare(farmFieldSerializable.listFarmSquares.FirstOrDefault(x => x.col == j && x.row == i));                    
                }
            }

            // Activation refills HP to max and turns the force-field object on through
            // EnableForceFieldOnThisCamp, so the saved HP must be reapplied after it. The HP bar
            // is then hidden.
            if (hasForceFieldActivated && campWithForceField)
            {
                forceField.GetComponent<ForceField>().ActivateThisForceField();
                forceField.GetComponent<ForceField>().SetCurrentHitPoints(farmFieldSerializable.forceFieldHp);
                forceField.GetComponent<ForceField>().hp_Canvas.gameObject.SetActive(false);
            }
            else
            {
                // A camp whose force field was down keeps its props. Only non-camp fields hide
                // them, as in CreateAvailableUnusableSlots.
                if (!campWithForceField)
                {
                    if (dirtRock)
                    {
                        dirtRock.SetActive(false);
                    }

                    if (dirtCircle)
                    {
                        dirtCircle.SetActive(false);
                    }

                    domeCrystal.SetActive(false);
                    forceFieldTowerScript.enabled = false;
                    forceFieldTowerScript.gameObject.GetComponent<Collider>().enabled = false;
                }
            }
        }

        /// <summary>
        /// If the force-field object was inactive, turning it on also runs ForceField.OnEnable,
        /// which refills its HP.
        /// </summary>
        public void EnableForceFieldOnThisCamp()
        {
            forceField.SetActive(true);
            hasForceFieldActivated = true;
        }

        /// <summary>
        /// Only clears the flag. The force-field object stays active, and ForceField hides its own
        /// visuals.
        /// </summary>
        public void DisableForceFieldOnThisCamp()
        {
            hasForceFieldActivated = false;
        }

        /// <summary>
        /// The null check covers teardown when the static list is already gone. Removing both the
        /// list entry and the day-time handler stops a destroyed field from being called.
        /// </summary>
        private void OnDestroy()
        {
            if (GameController.listOfFarmFields != null)
            {
                if (GameController.listOfFarmFields.Contains(this))
                {
                    GameController.listOfFarmFields.Remove(this);
                }
            }

            GameController.OnDaytimeChanged -= OnDayTimeChanged;
        }
    }
}
