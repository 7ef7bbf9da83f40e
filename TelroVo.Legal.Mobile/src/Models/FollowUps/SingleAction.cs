/*
 * Holds an action as a long id and a name; the parameterless constructor leaves Id at zero and
 * Name null.
 */
namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    public class SingleAction
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public SingleAction()
        {
        }

        public SingleAction(long id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
