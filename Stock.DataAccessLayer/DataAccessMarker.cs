/*
 * Declares an empty public class with no members, state or behavior.
 */
namespace Stock.DataAccessLayer
{
    public class DataAccessMarker
    {
    }
}
