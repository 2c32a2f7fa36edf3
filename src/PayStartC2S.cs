/// <summary>
/// Payment start request sending the chosen option id.
/// </summary>
public class PayStartC2S : NetMessageC2S
{
    public int id;
}
