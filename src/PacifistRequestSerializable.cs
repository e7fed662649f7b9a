/// <summary>
/// Save record of a Pacifist request: delivered and required amounts for three vegetables.
/// </summary>
[System.Serializable]
public class PacifistRequestSerializable
{
    public int amountDeliveredVegetable1;
    public int amountDeliveredVegetable2;
    public int amountDeliveredVegetable3;

    public int amountToDeliverVegetable1;
    public int amountToDeliverVegetable2;
    public int amountToDeliverVegetable3;
}
