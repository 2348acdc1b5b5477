/*
 * Holds the session name and path used by the file navigation view and controller, built from
 * MainController.Session.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Models.Bluetooth;

namespace BeltaFen.Desktop.Views.File.Navigation
{
    internal class FileNavigationModel : ModelBase
    {
        private string name;
        public string Name { get => name; set => SetProperty(ref name, value); }
        public string SessionPath { get; set; }
        public SessionCollectionDomainModel SessionCollectionDomainModel { get; set; }
        /// <summary>
        /// The same object as MainController.Session, so any writes made through this property
        /// change that session.
        /// </summary>
        public SessionDomainModel DomainModel { get; set; }

        internal static FileNavigationModel FromDomainModel()
        {
            var sessionDomainModel = ApplicationContext.Instance.MainController.Session;
            return new FileNavigationModel
            {
                Name = sessionDomainModel.SessionName,
                SessionPath = sessionDomainModel.SessionPath,
                SessionCollectionDomainModel = sessionDomainModel.SessionLocal,
                DomainModel = sessionDomainModel,
            };
        }
    }
}
