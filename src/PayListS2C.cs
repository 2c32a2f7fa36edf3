/// <summary>
/// Pay list reply with one Item plus a daily count, amount, gold, exchange rate and text.
/// </summary>
public class PayListS2C
{
    public Item list;
    public int day_times;
    public float amount;
    public int gold;
    public int exchange_rate;
    public string desc;

    public class Item
    {
        private int id;
        private int gold;
        private float amount;
        private string desc;
    }
}
