/*
 * Serializable record of one event's saved state, keyed by instanceId, with a nested record for
 * each kind of request.
 */
using System;

[Serializable]
public class EventSerializable
{
    public int instanceId;
    public EventStage eventStage;
    public bool hadEventOnThisWeek;
    public bool eventIsActive;
    public int eventId;
    public int daysUntilItsGone;
    public BulkRequestSerializable resourceDelivered;
    public MerchantItemListSerializable merchantRequests;
    public ActionRequestSerializable actionRequest;
    public PacifistRequestSerializable pacifistResourceDelivered;
}
