/*
 * A typed collection of script lines; all its behaviour comes from CollectionDomainModel.
 */
using FluentValidation;
using BeltaFen.Desktop.Enums;
using Newtonsoft.Json;
using BeltaFen.Desktop.Views;

namespace BeltaFen.Desktop.Models
{
    class ScriptLineCollectionDomainModel : CollectionDomainModel<ScriptLineDomainModel>
    {
    }
}
