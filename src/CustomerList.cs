/// <summary>
/// How many customers of one kind a level sends in.
/// </summary>
public struct CustomerList
{
    public CustomerTypes customerID;
    public int quantity;
}
