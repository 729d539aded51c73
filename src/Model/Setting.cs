/*
 * Holds the editable application settings in memory, backed by Settings.Default. The constructor
 * copies the stored values in through the property setters, and each setter raises the Modified
 * flag only when its value actually changes. Save writes everything back only when Modified is set
 * and then clears it, while Reload replaces in-memory edits with the stored values and clears the
 * flag. Fonts are held as FontFamily objects but stored as their Source strings.
 * SettingsModelBuilder hands out new instances through ISettingsModel.
 */
using System.Windows.Media;
using Diploma.Properties;

namespace Diploma.Model
{
  internal class SettingsModel : ISettingsModel
  {

    #region Конструкторы
    /// <summary>
    /// Loading runs through the setters, and the font fields start out null, so every new
    /// FontFamily counts as a change. A fresh instance therefore reports Modified as true until
    /// Reload or Save is called.
    /// </summary>
    public SettingsModel()
    {
      LoadSettings();
    }
    #endregion

    #region Поля и свойства


    public string Caption
    {
      get { return _Caption; }
      set
      {
        // Every setter here has this shape. For example, if DTop is 10, assigning 10 leaves
        // Modified unchanged, while assigning 12 stores 12 and sets Modified to true.
        if (_Caption == value) return;
        _Caption = value;
        Modified = true;
      }
    }

    public int DTop
    {
      get { return _DTop; }
      set
      {
        if (_DTop == value) return;
        _DTop = value;
        Modified = true;
      }
    }

    public int DLeft
    {
      get { return _DLeft; }
      set
      {
        if (_DLeft == value) return;
        _DLeft = value;
        Modified = true;
      }
    }

    public int FTop
    {
      get { return _FTop; }
      set
      {
        if (_FTop == value) return;
        _FTop = value;
        Modified = true;
      }
    }


    public int FLeft
    {
      get { return _FLeft; }
      set
      {
        if (_FLeft == value) return;
        _FLeft = value;
        Modified = true;
      }
    }

    public int BTop
    {
      get { return _BTop; }
      set
      {
        if (_BTop == value) return;
        _BTop = value;
        Modified = true;
      }
    }

    public int BLeft
    {
      get { return _BLeft; }
      set
      {
        if (_BLeft == value) return;
        _BLeft = value;
        Modified = true;
      }
    }
    public int TbTop
    {
      get { return _TbTop; }
      set
      {
        if (_TbTop == value) return;
        _TbTop = value;
        Modified = true;
      }
    }

    public int TbLeft
    {
      get { return _TbLeft; }
      set
      {
        if (_TbLeft == value) return;
        _TbLeft = value;
        Modified = true;
      }
    }

    public FontFamily FntTitle
    {
      get { return _FntTitle; }
      set
      {
        if (_FntTitle == value) return;
        _FntTitle = value;
        Modified = true;
      }
    }

    public FontFamily FntText
    {
      get { return _FntText; }
      set
      {
        if (_FntText == value) return;
        _FntText = value;
        Modified = true;
      }
    }
    public FontFamily FntData
    {
      get { return _FntData; }
      set
      {
        if (_FntData == value) return;
        _FntData = value;
        Modified = true;
      }
    }

    public FontFamily FntFIO
    {
      get { return _FntFIO; }
      set
      {
        if (_FntFIO == value) return;
        _FntFIO = value;
        Modified = true;
      }
    }

    public double FntTitleSize
    {
      get { return _FntTitleSize; }
      set
      {
        if (_FntTitleSize == value) return;
        _FntTitleSize = value;
        Modified = true;
      }
    }

    public double FntTextSize
    {
      get { return _FntTextSize; }
      set
      {
        if (_FntTextSize == value) return;
        _FntTextSize = value;
        Modified = true;
      }
    }

    public double FntDataSize
    {
      get { return _FntDataSize; }
      set
      {
        if (_FntDataSize == value) return;
        _FntDataSize = value;
        Modified = true;
      }
    }

    public double FntFIOSize
    {
      get { return _FntFIOSize; }
      set
      {
        if (_FntFIOSize == value) return;
        _FntFIOSize = value;
        Modified = true;
      }
    }

    public int MaxGradesTable
    {
      get { return _MaxGradesTable; }
      set
      {
        if (_MaxGradesTable == value) return;
        _MaxGradesTable = value;
        Modified = true;
      }
    }
    /// <summary>
    /// Only the setters set it to true, and only SaveSettings and Reload clear it; the private
    /// setter keeps callers from resetting it.
    /// </summary>
    public bool Modified { get; private set; }

    #endregion

    #region Методы

    /// <summary>
    /// Copies all eighteen values into Settings.Default and persists them. It is reached only
    /// through Save, which skips it when nothing has changed.
    /// </summary>
    private void SaveSettings()
    {
      Settings.Default.Caption = Caption;
      Settings.Default.DTop = DTop;
      Settings.Default.DLeft = DLeft;
      Settings.Default.FTop = FTop;
      Settings.Default.FLeft = FLeft;
      Settings.Default.BTop = BTop;
      Settings.Default.BLeft = BLeft;
      Settings.Default.TbTop = TbTop;
      Settings.Default.TbLeft = TbLeft;
      // A null font here throws a NullReferenceException before Settings.Default.Save runs. The
      // values assigned so far stay in memory unsaved, and Modified stays true.
      Settings.Default.FntTitle = FntTitle.Source;
      Settings.Default.FntText = FntText.Source;
      Settings.Default.FntData = FntData.Source;
      Settings.Default.FntFIO = FntFIO.Source;
      Settings.Default.FntTitleSize = FntTitleSize;
      Settings.Default.FntTextSize = FntTextSize;
      Settings.Default.FntDataSize = FntDataSize;
      Settings.Default.FntFIOSize = FntFIOSize;
      Settings.Default.MaxGradesTable = MaxGradesTable;
      // Persists the values assigned above through the application settings system.
      Settings.Default.Save();
      // Cleared only after the save returns, so a throwing save leaves the model marked as having
      // unsaved changes.
      Modified = false;
    }

    /// <summary>
    /// Pulls the same eighteen values back. Unlike Reload, it leaves Modified as the setters left
    /// it.
    /// </summary>
    private void LoadSettings()
    {
      Caption = Settings.Default.Caption;
      DTop = Settings.Default.DTop;
      DLeft = Settings.Default.DLeft;
      FTop = Settings.Default.FTop;
      FLeft = Settings.Default.FLeft;
      BTop = Settings.Default.BTop;
      BLeft = Settings.Default.BLeft;
      TbTop = Settings.Default.TbTop;
      TbLeft = Settings.Default.TbLeft;
      // Each font is rebuilt from its stored Source string, which gives a new object on every
      // load.
      FntTitle = new FontFamily(Settings.Default.FntTitle);
      FntText = new FontFamily(Settings.Default.FntText);
      FntData = new FontFamily(Settings.Default.FntData);
      FntFIO = new FontFamily(Settings.Default.FntFIO);
      FntTitleSize = Settings.Default.FntTitleSize;
      FntTextSize = Settings.Default.FntTextSize;
      FntDataSize = Settings.Default.FntDataSize;
      FntFIOSize = Settings.Default.FntFIOSize;
      MaxGradesTable = Settings.Default.MaxGradesTable;
    }

    public void Reload()
    {
      LoadSettings();
      // Needed because the loads above go through the setters and mark the model as modified.
      Modified = false;
    }

    // Сохранить при необходимости
    public void Save()
    {
      // For example, right after Reload nothing is written until a setter receives a different
      // value.
      if (!Modified) return;
      SaveSettings();
    }
    private string _Caption;
    private int _DTop;
    private int _DLeft;
    private int _FTop;
    private int _FLeft;
    private int _BTop;
    private int _BLeft;
    private int _TbTop;
    private int _TbLeft;
    private FontFamily _FntTitle;
    private FontFamily _FntText;
    private FontFamily _FntData;
    private FontFamily _FntFIO;
    private double _FntTitleSize;
    private double _FntTextSize;
    private double _FntDataSize;
    private double _FntFIOSize;
    private int _MaxGradesTable;
    #endregion

  }
  #region Строитель настроек
  /// <summary>
  /// Each call builds an independent model that reads Settings.Default in its constructor.
  /// Instances share only that shared store, and each one's in-memory edits and Modified flag stay
  /// separate.
  /// </summary>
  class SettingsModelBuilder
  {
    #region Конструктор
    public static ISettingsModel GetNewSettings()
    {
      return new SettingsModel();
    }
    #endregion

  }
  #endregion
}
