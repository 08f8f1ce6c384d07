/*
 * Three vibration feedback kinds, implicitly numbered from 0 in declaration order.
 */
namespace Soltetia.BELVERIX.DorreRo.Services
{
    public enum VibrateEnum
    {
        none,
        good,
        error
    }
}
