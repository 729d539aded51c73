/*
 * Five named marks with fixed integer values from 6 down to 2.
 */
namespace Diploma.ViewModel
{
    public enum MarkType
    {
        отлично = 6,
        хорошо = 5,
        удовлетворительно = 4,
        зачтено = 3,
        x = 2,
    }
}
