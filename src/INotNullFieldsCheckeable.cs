/// <summary>
/// A view that checks its inspector fields when enabled.
/// </summary>
public interface INotNullFieldsCheckeable
{
    void AssertFieldsOnEnable();
}
