/*
 * Formats analytics hits as URL parameter text: GAEvent and GAUserTimer build bracketed strings
 * from escaped fields, GALevel escapes a page name, and GAPurchaseItem returns a Hashtable of
 * utm-prefixed keys for one item. Fields are set only in the constructors and read only by the
 * formatting methods, so errors such as a null category or unset time surface when formatting, not
 * at construction.
 */
using System.Collections;

public class GAEvent
{
    private GALevel _level;
    private string _category;
    private string _action;
    private string _opt_label;
    private int    _opt_value;
    private bool   _opt_noninteraction;

    public GAEvent(GALevel level, string category, string action, string label, int value, bool nonInteraction)
    {
        _level = level;
        _category = category;
        _action = action;
        _opt_label = label;
        _opt_value = value;
        _opt_noninteraction = nonInteraction;
    }

    public GALevel Level
    {
        get{return _level;}
    }
    public string Category
    {
        get{return _category;}
    }
    public string Action
    {
        get{return _action;}
    }
    public string Label
    {
        get{return _opt_label;}
    }
    public int Value
    {
        get{return _opt_value;}
    }
    public bool NonInteraction
    {
        get{return _opt_noninteraction;}
    }

    /// <summary>
    /// Produces "5(category*action*label)(value)" with each text part percent-escaped; category
    /// "Menu", action "Open", label null and value 3 give "5(Menu*Open)(3)". Throws
    /// ArgumentException if Category or Action is null.
    /// </summary>
    public string ToUrlParamString()
    {
        if (Category == null || Action == null)
        {
            throw new System.ArgumentException(
                    "GAEvent: Category and Action must be specified");
        }

        //Build the url Event string
        string retString="5(";//Event URL Param starts with "5"
        retString += System.Uri.EscapeDataString(Category);
        retString += "*" + System.Uri.EscapeDataString(Action);

        if (Label != null)
        {
            retString += "*" + System.Uri.EscapeDataString(Label);
        }

        // A value of -1 means no value, so the second bracket group is left out, giving e.g.
        // "5(Menu*Open)".
        if (Value != -1)
        {
            retString += ")(" + Value;
        }

        retString += ")";
        return retString;

    }
}

public class GALevel
{
    private string _page_name;

    public GALevel(string levelName)
    {
        _page_name = levelName;
    }

    public string Level
    {
        get{return _page_name;}
    }

    public string ToUrlParamString()
    {
        if (Level == null)
        {
            throw new System.ArgumentException(
                    "GALevel: Please Specify a Level Name");
        }
        // The whole name is percent-escaped so it can sit inside a URL; a null name throws
        // instead.
        return System.Uri.EscapeDataString(Level);
    }
}

public class GAPurchaseItem
{
    private string _sku;
    private string _productName;
    private string _category;
    private decimal _price;
    private int _quantity;

    public GAPurchaseItem(string sku, string productName, string category, decimal price, int quantity)
    {
        _sku = sku;
        _productName = productName;
        _category = category;
        _price = price;
        _quantity = quantity;
    }

    public Hashtable ToParamHashtable()
    {
        Hashtable retTable = new Hashtable();
        // utmtid is always the escaped text "(not set)", whatever the item holds.
        retTable["utmtid"] = System.Uri.EscapeDataString("(not set)");
        retTable["utmipc"] = System.Uri.EscapeDataString(_sku);
        retTable["utmipn"] = System.Uri.EscapeDataString(_productName);
        // InvariantCulture keeps '.' as the decimal separator on any locale, so 2.5 becomes "2.5".
        retTable["utmipr"] = _price.ToString(System.Globalization.CultureInfo.InvariantCulture);//Decimal does not need url escaping.
        retTable["utmiqt"] = _quantity.ToString();
        // The category key is absent, not empty, when no category was given.
        if (!string.IsNullOrEmpty(_category))
        {
            retTable["utmiva"] = System.Uri.EscapeDataString(_category);
        }
        return retTable;
    }
}

public class GAUserTimer
{
    private GALevel _level;
    private string _category;
    private string _variable;
    private string _label;
    private long _startTime;
    private long _stopTime;

    public GAUserTimer(GALevel level, string category, string variable, string label, long startTime, long stopTime)
    {
        _level = level;
        _category = category;
        _variable = variable;
        _label = label;
        _startTime = startTime;
        _stopTime = stopTime;
    }

    public GALevel Level
    {
        get{return _level;}
    }
    public string Category
    {
        get{return _category;}
    }
    public string Variable
    {
        get{return _variable;}
    }
    public string Label
    {
        get{return _label;}
    }

    /// <summary>
    /// Multiplies the stop-minus-start difference by 1000, so start 5 and stop 7 give 2000; a zero
    /// in either time counts as unset and throws ArgumentException.
    /// </summary>
    private long ElapsedTime()
    {
        if (_startTime == 0 || _stopTime == 0)
        {
            throw new System.ArgumentException(
                    "To get the elapsed time please specify " +
                    "the start and end time");
        }
        return (_stopTime - _startTime) * 1000;
    }

    public string ToUrlParamString()
    {

        // Produces "14(90!variable*category*elapsed*label)(90!elapsed)", dropping the label
        // segment when it is null; ElapsedTime runs twice, so both groups carry the same number.
        string retString="14(90!";
        retString += System.Uri.EscapeDataString(Variable);
        retString += "*" + System.Uri.EscapeDataString(Category);
        retString += "*" + ElapsedTime();

        if (Label !=null)
        {
            retString += "*" + System.Uri.EscapeDataString(Label);
        }
        retString += ")";
        retString += "(90!" + ElapsedTime() + ")";
        return retString;
    }
}
