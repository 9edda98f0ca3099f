// Stand-in for PUN's RaiseEventOptions: the actors an event goes to.
public class RaiseEventOptions
{
    public int[] TargetActors;
}
