/// <summary>
/// A serializable record that pairs an id and a name with an integer vipLv.
/// </summary>
[System.Serializable]
public class HumanInfo
{
  public string id;
  public string name;
  public int vipLv;

  public HumanInfo(string _id, string _name, int _vipLv)
  {
    this.id = _id;
    this.name = _name;
    this.vipLv = _vipLv;
  }
}
