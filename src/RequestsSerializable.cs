/*
 * Plain serializable save records: an action request's id, stage and type, and a bulk request's id
 * and delivered amount.
 */
using System;
using UnityEngine;


[Serializable]
public class ActionRequestSerializable
{
    public int id;
    public ActionStage actionStage;
    public EventActionType actionType;
}

[Serializable]
public class BulkRequestSerializable
{
    public int id;
    public int amountDelivered;
}
