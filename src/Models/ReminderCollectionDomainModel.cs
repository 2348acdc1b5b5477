/*
 * A typed collection of reminder models; all its behaviour comes from CollectionDomainModel.
 */
using FluentValidation;
using BeltaFen.Desktop.Enums;
using Newtonsoft.Json;
using BeltaFen.Desktop.Views;

namespace BeltaFen.Desktop.Models
{
    class ReminderCollectionDomainModel : CollectionDomainModel<ReminderDomainModel>
    {
    }
}
