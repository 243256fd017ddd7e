/*
 * Holds a name and a number; the copy constructor duplicates both fields.
 */
namespace IceCreamCalculator
{
  public class UserDataItem
  {
    public string Name = "";
    public double Val;

    public UserDataItem() { }
    public UserDataItem(UserDataItem u)
    {
      Name = u.Name;
      Val = u.Val;
    }
  }
}
