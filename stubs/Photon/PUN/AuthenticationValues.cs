// Stand-in for PUN's AuthenticationValues: the user id a client connects with.
public class AuthenticationValues
{
    public string UserId { get; set; }

    public AuthenticationValues()
    {
    }

    public AuthenticationValues(string userId)
    {
        UserId = userId;
    }
}
