/*
 * Holds a single int, MyProperty; the empty constructor leaves it at 0.
 */
namespace WelviDor.Data.Model
{
    public class TeamModel
    {
        public TeamModel()
        {
        }


        public int MyProperty { get; set; }
    }
}
