/*
 * A typed collection of ScreenDevice items; all its behaviour comes from CollectionDomainModel.
 */
using FluentValidation;
using BeltaFen.Desktop.Enums;
using Newtonsoft.Json;
using BeltaFen.Desktop.Views;

namespace BeltaFen.Desktop.Models
{
    class ScreenDeviceCollectionDomainModel : CollectionDomainModel<ScreenDevice>
    {
    }
}
