/*
 * Holds the current project's name, raising Name on every set even when the value is unchanged,
 * and an IsSaved flag that only the class itself can set. ProjectSystem creates one project named
 * "Project" when it is constructed.
 */
namespace TorteDex.SensorExplorer.Model.Projects
{
    /// <summary>
    /// The project the program works on. Raises "Name" and "IsSaved".
    /// </summary>
    public class Project : NotifyingObject
    {
        private string _name;

        public Project(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public bool IsSaved { get; private set; }
    }

    public interface IProjectSystem
    {
        Project CurrentProject { get; }
    }

    public class ProjectSystem : IProjectSystem
    {
        public ProjectSystem()
        {
            CurrentProject = new Project("Project");
        }

        public Project CurrentProject { get; private set; }
    }
}
