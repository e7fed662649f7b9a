/*
 * Serializable mission record: an id, a tutorial flag, and lists of ids, action counts and
 * completion flags.
 */
using System.Collections.Generic;

[System.Serializable]
public class MissionSerializable
{
    public int id;
    public bool tutorialMission;

    public List<int> countId = new List<int>();
    public List<int> countAction = new List<int>();

    public List<int> requestId = new List<int>();
    public List<bool> requestComplete = new List<bool>();

    public MissionSerializable()
    {

    }
}
