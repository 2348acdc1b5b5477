/*
 * Presents one script for the main script view as a bindable model. Each property setter stores a
 * value only when it differs from the current one, then reports the property name with its old and
 * new values through OnPropertyChanged from ModelBase. FromDomainModel builds an instance from the
 * script with a given id in the application-wide collection. It copies the scalar fields, wraps
 * the converted lines in an ObservableCollection and resolves the captioner name. It also keeps
 * references to the script and its collection so the validator can look at sibling scripts.
 */
using System.Collections.ObjectModel;
using System.Linq;
using FluentValidation;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Script.Main;

/// <summary>
/// Validation rules come from ScriptMainModelValidator, registered through the FluentValidation
/// attribute.
/// </summary>
[Validator(typeof(ScriptMainModelValidator))]
internal class ScriptMainModel : ModelBase
{
    private int _id;

    public int Id
    {
        get => _id;
        set
        {
            // The equality guard keeps repeated assignments of the same value from raising a
            // notification, and the old and new values are read through the getter around the
            // store.
            if (_id == value) return;
            object oldValue = Id;
            _id = value;
            object newValue = Id;
            OnPropertyChanged(nameof(Id), oldValue, newValue);
        }
    }


    private string _name;

    public string Name
    {
        get => _name;
        set
        {
            // string.Equals here is ordinal and case-sensitive, so "ab" to "AB" notifies, while
            // null to null does not.
            if (string.Equals(_name, value)) return;
            object oldValue = Name;
            _name = value;
            object newValue = Name;
            OnPropertyChanged(nameof(Name), oldValue, newValue);
        }
    }


    private int _activeLineId;

    public int ActiveLineId
    {
        get => _activeLineId;
        set
        {
            if (_activeLineId == value) return;
            object oldValue = ActiveLineId;
            _activeLineId = value;
            object newValue = ActiveLineId;
            OnPropertyChanged(nameof(ActiveLineId), oldValue, newValue);
        }
    }


    private string _shortcode;

    public string Shortcode
    {
        get => _shortcode;
        set
        {
            if (string.Equals(_shortcode, value)) return;
            object oldValue = Shortcode;
            _shortcode = value;
            object newValue = Shortcode;
            OnPropertyChanged(nameof(Shortcode), oldValue, newValue);
        }
    }


    private int _startPosition;

    public int StartPosition
    {
        get => _startPosition;
        set
        {
            if (_startPosition == value) return;
            object oldValue = StartPosition;
            _startPosition = value;
            object newValue = StartPosition;
            OnPropertyChanged(nameof(StartPosition), oldValue, newValue);
        }
    }


    private int _endPosition;

    public int EndPosition
    {
        get => _endPosition;
        set
        {
            if (_endPosition == value) return;
            object oldValue = EndPosition;
            _endPosition = value;
            object newValue = EndPosition;
            OnPropertyChanged(nameof(EndPosition), oldValue, newValue);
        }
    }


    private string _playingByFriendlyName;

    public string PlayingByFriendlyName
    {
        get => _playingByFriendlyName;
        set
        {
            if (string.Equals(_playingByFriendlyName, value)) return;
            object oldValue = PlayingByFriendlyName;
            _playingByFriendlyName = value;
            object newValue = PlayingByFriendlyName;
            OnPropertyChanged(nameof(PlayingByFriendlyName), oldValue, newValue);
        }
    }


    private ObservableCollection<ScriptMainLineModel> _scriptLines;

    public ObservableCollection<ScriptMainLineModel> ScriptLines
    {
        get => _scriptLines;
        set
        {
            // ObservableCollection does not override Equals, so this compares references: swapping
            // in another collection with the same lines still notifies, and edits inside the
            // collection never pass through this setter.
            if (Equals(_scriptLines, value)) return;
            object oldValue = ScriptLines;
            _scriptLines = value;
            object newValue = ScriptLines;
            OnPropertyChanged(nameof(ScriptLines), oldValue, newValue);
        }
    }


    private ScriptDomainModel _domainModel;

    internal ScriptDomainModel DomainModel
    {
        get => _domainModel;
        set
        {
            if (Equals(_domainModel, value)) return;
            object oldValue = DomainModel;
            _domainModel = value;
            object newValue = DomainModel;
            OnPropertyChanged(nameof(DomainModel), oldValue, newValue);
        }
    }


    /// <summary>
    /// Kept so ScriptMainModelValidator can read the sibling scripts when it checks shortcode
    /// uniqueness.
    /// </summary>
    private ScriptCollectionDomainModel _collectionDomainModel;

    internal ScriptCollectionDomainModel CollectionDomainModel
    {
        get => _collectionDomainModel;
        set
        {
            if (Equals(_collectionDomainModel, value)) return;
            object oldValue = CollectionDomainModel;
            _collectionDomainModel = value;
            object newValue = CollectionDomainModel;
            OnPropertyChanged(nameof(CollectionDomainModel), oldValue, newValue);
        }
    }

    /// <summary>
    /// The id must match a script in ApplicationContext.Instance.Model.Scripts, because
    /// FirstOrDefault yields null otherwise and the initializer reads script.Id from that result.
    /// </summary>
    internal static ScriptMainModel FromDomainModel(
        int id)
    {
        ScriptCollectionDomainModel collection = ApplicationContext.Instance.Model.Scripts;
        ScriptDomainModel script = collection.Items.FirstOrDefault(x => x.Id == id);

        // The initializer assigns through the setters, so each value that differs from its field
        // default raises a notification on the new instance. PlayingByFriendlyName becomes null
        // when no captioner has PlayingByCaptionerId, and SingleOrDefault throws if more than one
        // does.
        ScriptMainModel model = new ScriptMainModel
        {
            Id                     = script.Id,
            Name                   = script.Name,
            ActiveLineId           = script.ActiveLineId,
            Shortcode              = script.Shortcode,
            StartPosition          = script.StartPosition,
            ScriptLines            = new ObservableCollection<ScriptMainLineModel>(ScriptMainLineModel.FromDomainModel(script.Lines)),
            PlayingByFriendlyName  = ApplicationContext.Instance.Model.Captioners.Items.SingleOrDefault(x => x.Id == script.PlayingByCaptionerId)?.Name,
            DomainModel            = script,
            CollectionDomainModel  = collection
        };

        return model;
    }
}
