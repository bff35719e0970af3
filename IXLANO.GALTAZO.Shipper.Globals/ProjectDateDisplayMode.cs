/*
 * Whether project dates show as date only or as date and time.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ProjectDateDisplayMode
    {
        Unknown = 0, 
        DateOnly = 1,
        DateAndTime = 2,
    }
}
