/// <summary>
/// Empty class: it holds no state and defines no behaviour.
/// </summary>
class SelectAllOfTag
{
}
