/// <summary>
/// 保存一个文本值和一个数值
/// </summary>
public sealed class ValueHolder2
{
    private string text;

    /// <summary>
    /// Text stays null and number stays 0 until their setters are first called.
    /// </summary>
    private double number;

    public void SetText(string value)
    {
        text = value;
    }

    public string GetText()
    {
        return text;
    }

    public void SetNumber(double value)
    {
        number = value;
    }

    public double GetNumber()
    {
        return number;
    }
}
