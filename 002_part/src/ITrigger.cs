/// <summary>
/// Callbacks for a Player entering, staying in and leaving a trigger.
/// </summary>
public interface ITrigger
{
    void TriggerEnter(Player pl);
    void TriggerExit(Player pl);
    void TriggerStay(Player pl);
}
