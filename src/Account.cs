/// <summary>
/// A player's account, Steam or anonymous, as Platform.CurrentAccount builds it.
/// </summary>
public class Account
{
  public bool Authenticated { get; set; }
  public string ID { get; set; }
  public bool Editable { get; set; }
  public string Name { get; set; }
  public AccountType Type { get; set; }
}
