/*
 * Serializable record of one farm field: grid size, square spacing, force-field flags and hit
 * points, and a list holding its farm squares.
 */
using System.Collections.Generic;

[System.Serializable]
public class FarmFieldSerializable
{
    public int id;
    public int numCols;
    public int numRows;
    public float xSpacing;
    public float zSpacing;
    public bool forceFieldActivated = false;
    public bool campWithForceField = false;
    public int forceFieldHp = 5;

    public List<FarmSquareSerializable> listFarmSquares = new List<FarmSquareSerializable>();

    public FarmFieldSerializable()
    {

    }
}
