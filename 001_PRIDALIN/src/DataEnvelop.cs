/*
 * Holds a game ID, sender details, a type string, a time string and raw bytes, and serializes
 * itself through the generic xSerialization helper.
 */
using System;

[Serializable]
public class DataEnvelop
{
    public enum DataType
    {
        ScreenShot
    }

    //game info
    public string gameID;

    //sender info
    public string senderAddress;
    public string senderExtraData;

    //data info
    public string type;
    public string time;
    public Byte[] data;

    public DataEnvelop()
    {
    }

    public Byte[] Serialize()
    {
        return PRIDALIN.xSerialization<DataEnvelop>.Serialize(this);
    }
}
