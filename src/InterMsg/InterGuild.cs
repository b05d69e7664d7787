/*
 * Declares InterGuild, a type with no fields or behaviour.
 */
namespace InterMsg
{
    public class InterGuild
    {
    }
}
