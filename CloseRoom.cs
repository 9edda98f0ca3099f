/// <summary>
/// Makes the current Photon room closed and hidden at Start, then again after five seconds.
/// </summary>
public class CloseRoom : Photon.PunBehaviour
{
	private void Start()
	{
		CloseRoom2();
		Invoke("CloseRoom2", 5f);
	}

	public void CloseRoom2()
	{
		PhotonNetwork.room.IsOpen = false;
		PhotonNetwork.room.IsVisible = false;
	}
}
