namespace DalneRia
{
    /// <summary>
    /// Holds the actors of the mission scene: of its customers (one per gender) the one of the
    /// current mission's gender is shown and is the Customer, the others are hidden.
    /// </summary>
    public class MissionActorManager : MonoSingleton<MissionActorManager>
    {
        public Customer[] customers = new Customer[0];

        private Customer _customer;

        public Customer Customer
        {
            get { return _customer; }
        }

        protected override void Awake()
        {
            base.Awake();
            foreach (Customer customer in customers)
            {
                bool current = customer.gender == Mission.CurrentMission.Gender;
                customer.gameObject.SetActive(current);
                if (current)
                {
                    _customer = customer;
                }
            }
        }

        protected override void Start()
        {
            // Belongs to its mission scene, like MissionActionManager.
            DontDestroy = false;
            base.Start();
        }
    }
}
