/// <summary>
/// A car's place in the race, 1 for the leader.
/// </summary>
public class CarRank
{
    public Car car;
    public int position;

    public CarRank(Car car, int position)
    {
        this.car = car;
        this.position = position;
    }
}
