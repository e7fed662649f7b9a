using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a size.x by size.y grid as a randomized depth-first walk from cell 0 that stops on
/// reaching the last cell. Visited cells get room prefabs with doors between consecutive cells.
/// </summary>
public class DungeonGenerator : MonoBehaviour
{
    private int startPosition = 0;
    public Vector2 size;

    public List<Room> dungeon;public List<GameObject> dungeonRooms;

    public List<Rule> room;

    public Vector2 offset;
    public Vector2 startingPointPosition;

    // Start is called before the first frame update
    void Start()
    {
        dungeonRooms = new List<GameObject>();
        Generator();
    }

    public void Generator()
    {
        dungeon = new List<Room>();
        for (int i = 0; i < size.x; i++)
        {
            for (int j = 0; j < size.y; j++)
            {
                // Cells are stored row-major: index = i + j * size.x. The x loop is outer but
                // cells are identical, so filling order is irrelevant.
                dungeon.Add(new Room());
            }
        }

        int currentCell = startPosition;

        Stack<int> path = new Stack<int>();

        while (true)
        {
            dungeon[currentCell].visited = true;

            // Stops at the final cell, so branches not yet explored are left unbuilt and the
            // layout is a single path plus any dead ends.
            if (currentCell == dungeon.Count - 1)
            {
                break;
            }

            List<int> neighbors = CheckNeighbors(currentCell);


            if (neighbors.Count == 0)
            {
                if (path.Count == 0)
                {
                    break;
                }
                else
                {
                    // Backtracks. When the stack empties, the walk ends without reaching the last
                    // cell.
                    currentCell = path.Pop();
                }
            }
            else
            {
                path.Push(currentCell);
                
                int newCell = neighbors[Random.Range(0,neighbors.Count)];

                // status slots: 0 is up (index - size.x), 1 is down (index + size.x), 2 is right
                // (+1) and 3 is left (-1). Each move opens the matching pair, for example moving
                // right sets 2 here and 3 on the new cell.
                if (newCell > currentCell)
                {
                    if (newCell - 1 == currentCell)
                    {
                        dungeon[currentCell].status[2] = true;
                        currentCell = newCell;
                        dungeon[currentCell].status[3] = true;
                    }
                    else
                    {
                        dungeon[currentCell].status[1] = true;
                        currentCell = newCell;
                        dungeon[currentCell].status[0] = true;
                    }
                }
                else
                {
                    if (newCell + 1 == currentCell)
                    {
                        dungeon[currentCell].status[3] = true;
                        currentCell = newCell;
                        dungeon[currentCell].status[2] = true;
                    }
                    else
                    {
                        dungeon[currentCell].status[0] = true;
                        currentCell = newCell;
                        dungeon[currentCell].status[1] = true;
                    }
                }
            }
        }

        InstantiateDungeon();
    }

    void InstantiateDungeon()
    {
        for (int i = 0; i < size.x; i++)
        {
            for (int j = 0; j < size.y; j++)
            {
                // Same row-major index as Generator. With size.x = 4, i = 1 and j = 2 give cell 9.
                var room = dungeon[(int)(i + j * size.x)];
                if (room.visited) //If the cell has been visited
                {
                    //Instantiate the room
                    var random = -1;
                    var posibleRoooms = new List<int>();

                    // The first rule that returns 2 wins outright. Otherwise one of the rules that
                    // return 1 is picked uniformly. If none qualify, rule 0 is used, so the room
                    // list must not be empty.
                    for (int k = 0; k < this.room.Count; k++)
                    {
                        int _room = this.room[k].ProbabilityOfSpawning(i, j); //Check if the room should spawn

                        if (_room == 2) //Checks wether the room is mandatory
                        {
                            random = k;
                            break;
                        }

                        if (_room == 1) //Adds the room to the list if it can spawn
                        {
                            posibleRoooms.Add(k);
                        }
                    }

                    if (random == -1) //If room isn't manadatory
                    {
                        if (posibleRoooms.Count > 0)
                        {
                            random = posibleRoooms[UnityEngine.Random.Range(0, posibleRoooms.Count)]; //Generates randomly between the options
                        }
                        else
                        {
                            random = 0;
                        }
                    }


                    // Rooms are laid out at y = -350, with j increasing along negative z.
                    var newRoom = Instantiate(this.room[random].room,
                        new Vector3(startingPointPosition.x + i * offset.x,
                            -350,
                            startingPointPosition.y + -j * offset.y), Quaternion.identity, transform)
                        .GetComponent<RoomController>();
                    newRoom.UpdateRoom(room.status);

                    newRoom.name += " " + i + "-" + j;
                    this.dungeonRooms.Add(newRoom.gameObject);
                }


            }
        }
    }

    List<int> CheckNeighbors(int cell)
    {
        List<int> neighbors = new List<int>();

        // From cell 0 the walk is forced straight down to cell size.x, which also keeps cell 1
        // from being entered from the start.
        if (cell == 0)
        {
            neighbors.Add((int)size.x);
            return neighbors;
        }

        //Check up neighbor
        if (cell - size.x >= 0 && !dungeon[(int)(cell - size.x)].visited)
        {
            neighbors.Add((int)(cell - size.x));
        }

        //Check down neighbor
        if (cell + size.x < dungeon.Count && !dungeon[(int)(cell + size.x)].visited)
        {
            neighbors.Add((int)(cell + size.x));
        }

        //Check right neighbor
        if ((cell + 1) % size.x != 0 && !dungeon[cell + 1].visited)
        {
            neighbors.Add(cell + 1);
        }

        //Check left neighbor
        if (cell % size.x != 0 && !dungeon[cell - 1].visited)
        {
            neighbors.Add(cell - 1);
        }
        
        // Cells 0 and 1 are never offered as targets, so the path cannot step back into the
        // top-left corner.
        if (neighbors.Contains(0))
        {
            neighbors.Remove(0);
        }

        if (neighbors.Contains(1))
        {
            neighbors.Remove(1);
        }

        return neighbors;
    }

    [ContextMenu("Create New Dungeon")]
    public void CreateNewDungeon()
    {
        // Rooms are copied, the list is cleared, and then the copies are destroyed, so
        // dungeonRooms never holds destroyed objects when Generator refills it.
        var gameObjectList = new List<GameObject>();

        for (int i = 0; i < dungeonRooms.Count; i++)
        {
            gameObjectList.Add(dungeonRooms[i].gameObject);
        }

        dungeonRooms.Clear();

        for (int i = 0; i < gameObjectList.Count; i++)
        {
            Destroy(gameObjectList[i].gameObject);
        }
        Generator();
    }

    public class Room
    {
        public bool visited = false;
        public bool[] status = new bool[4];
    }

    [System.Serializable]
    public class Rule
    {
        public GameObject room;
        public Vector2Int minPosition;
        public Vector2Int maxPosition;

        /// <summary>
        /// When true, a cell inside the range takes this room ahead of every other rule.
        /// </summary>
        public bool obligatory;

        /// <summary>
        /// Bounds are inclusive on both ends, in grid coordinates i and j.
        /// </summary>
        public int ProbabilityOfSpawning(int x, int y)
        {
            //0 cannnot 1 can 2 must
            if (x >= minPosition.x && x <= maxPosition.x && y >= minPosition.y && y <= maxPosition.y)
            {
                return obligatory ? 2 : 1;
            }
            return 0;
        }
    }
}
