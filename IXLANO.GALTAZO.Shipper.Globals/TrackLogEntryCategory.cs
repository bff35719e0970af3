/*
 * Tracking log entry kinds in numbered blocks: 99 to 119 under the externally imported heading,
 * with Departed just below 100, then 200 and 201 under the locally created heading, and Other at
 * 300. The default 0 is Unknown.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum TrackLogEntryCategory
	{
		Unknown = 0,
		// Externally imported
		Departed = 99, 
		Pickup = 100,
		Arrived = 101,
		Delivered = 102,
		TerminalHandling = 103,
		OutForDelivery = 104,
		ReadyForPickup = 105,
		QualityAssurancePassed = 106,
		QualityAssuranceFailed = 107,
		DocumentsReceived = 108,
		DocumentsSent = 109, 
		CustomsClearance = 110,
		ProofOfDeliveryReceived = 111,
		ShipmentSizeCorrected = 112,
		Discrepancy = 113,
        ETAUpdate = 114, 
        BookingAccepted = 115, 
        BookingCanceled = 116,
        ShippingOrderAccepted = 117, 
        ShippingOrderRejected = 118,
        PickupNotice = 119, 
        // Locally created
        OperationCanceled = 200,
        Exception = 201,
        // Other
        Other = 300
	}
}
