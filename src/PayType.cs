/// <summary>
/// How a 9Apps payment was made: None when the SDK answered an error, Test for its test payments.
/// </summary>
public enum PayType
{
    None,
    Real,
    Test
}
