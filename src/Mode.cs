/// <summary>
/// Game modes; 0 to 5 index the per-mode arrays (level counts, sprites, colours, mode texts).
/// </summary>
public enum Mode
{
    Classic,
    Ice,
    Dark,
    Trap,
    Time,
    Monster,
    Tutorial
}
