/*
 * Gives each track-log action a one-character code, or NONE, through EnumMember, which
 * data-contract serialization writes instead of the member name.
 */
using System.Runtime.Serialization;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public enum TrackLogCreateRequestAction
    {
        [EnumMember(Value = "NONE")]
        None = 0,
        [EnumMember(Value = "P")]
        PickUp = 1,
        [EnumMember(Value = "D")]
        Deliver = 2,
        [EnumMember(Value = "X")]
        TerminalHandling = 3,
        /// <summary>
        /// Values are sparse, so stored or sent numbers must match these exactly, not member order.
        /// </summary>
        [EnumMember(Value = "!")]
        Departed = 99,
        [EnumMember(Value = "1")]
        Arrived = 101,
        [EnumMember(Value = "w")]
        ShippingOrderAccepted = 117,
        [EnumMember(Value = "z")]
        ShippingOrderRejected = 118,
        [EnumMember(Value = "|")]
        Exception = 201,
        [EnumMember(Value = "m")]
        LocationRecord = 203,
        [EnumMember(Value = "O")]
        Other = 300,
    }
}
