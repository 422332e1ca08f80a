// Stand-in for the channel SDK: GetDitchID() answers the channel id that the host gives it, and null
// until then, as the SDK does before its login callback has run.
public class SdkHelper
{
    private string mDitchID = null;

    public string GetDitchID()
    {
        return mDitchID;
    }

    public void SetDitchID(string ditchID)
    {
        mDitchID = ditchID;
    }
}
