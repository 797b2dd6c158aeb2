namespace Assets.Scripts.SniperCity.Controllers
{
    /// <summary>
    /// A won level's status and the money it pays.
    /// </summary>
    public class DetailsLevelCompletion
    {
        public LevelStatus Status;
        public int MoneyReward;
    }
}
