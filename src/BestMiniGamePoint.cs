// The best dice game score kept on the server as {"Nick":..,"Point":..}.
public class BestMiniGamePoint
{
    public string Nick;
    public int Point;
}
