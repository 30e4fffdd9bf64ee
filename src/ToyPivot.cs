/// <summary>
/// A hand pivot for one toy, as Arms lists them.
/// </summary>
[System.Serializable]
public class ToyPivot
{
}
