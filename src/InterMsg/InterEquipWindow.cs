/*
 * Declares an equip window class that has no fields or methods.
 */
namespace InterMsg
{
    public class InterEquipWindow
    {
    }
}
