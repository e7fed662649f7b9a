using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Applies a cell's door flags. Each open side hides its wall and shows its door, with both lists
/// in status order (up, down, right, left).
/// </summary>
public class RoomController : MonoBehaviour
{
    public List<GameObject> walls;
    public List<GameObject> doors;

    public void UpdateRoom(bool[] status)
    {
        for (int i = 0; i < status.Length; i++)
        {
            walls[i].SetActive(!status[i]);
            // Rooms without doors only toggle walls. Otherwise doors needs at least as many
            // entries as status.
            if (doors.Count != 0)
            {
                doors[i].SetActive(status[i]);
            }
        }
    }
}
