/// <summary>
/// Lists button roles; a field left unset reads NotDefined, which is zero.
/// </summary>
public enum ButtonTypes
{
    NotDefined = 0,
    Previous = 1,
    Next = 2
}
