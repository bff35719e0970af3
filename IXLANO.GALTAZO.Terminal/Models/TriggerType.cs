/*
 * Names two trigger kinds; with no explicit values, HARD is 0 and SOFT is 1.
 */
namespace IXLANO.GALTAZO.Terminal.Models
{
    public enum TriggerType { HARD, SOFT }
}
