/*
 * Holds a player's id and name together with integer statistics such as kills, damage, heals,
 * rescues and score. Every numeric field is an ObscuredInt from the CodeStage Anti-Cheat library,
 * so the values are masked in memory.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public struct GamePlayerDatas
{
  public string id;
  public string name;
  public ObscuredInt level;
  public ObscuredInt kill;
  public ObscuredInt killTeammate;
  public ObscuredInt killKing;
  public ObscuredInt damage;
  public ObscuredInt heals;
  public ObscuredInt rescues;
  public ObscuredInt score;
  public ObscuredInt takeOffScore;
  public ObscuredInt poisonDamage;
  public ObscuredInt burningDamage;
  public ObscuredInt critDamage;
  public ObscuredInt ownItemsCountWhenDie;
  public ObscuredInt destroyCars;

  /// <summary>
  /// Sets every counter to zero. The int literal 0 converts implicitly to ObscuredInt.
  /// </summary>
  public GamePlayerDatas(string _id, string _name)
  {
    this.id = _id;
    this.name = _name;
    this.level = 0;
    this.kill = 0;
    this.killTeammate = 0;
    this.killKing = 0;
    this.damage = 0;
    this.heals = 0;
    this.rescues = 0;
    this.score = 0;
    this.takeOffScore = 0;
    this.poisonDamage = 0;
    this.burningDamage = 0;
    this.critDamage = 0;
    this.ownItemsCountWhenDie = 0;
    this.destroyCars = 0;
  }
}
