/*
 * Declares an empty class in the business layer namespace.
 */
namespace Stock.BusinessLayer
{
    public class Class1
    {
    }
}
