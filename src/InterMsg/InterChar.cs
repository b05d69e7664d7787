/*
 * An empty class that declares no fields and no methods.
 */
namespace InterMsg
{
    public class InterChar
    {
    }
}
