/*
 * Contract for editable application settings: a caption, four Top/Left integer pairs, four
 * FontFamily values with sizes, and MaxGradesTable. A read-only Modified flag tracks unsaved
 * edits; Reload restores the stored values and Save persists them.
 */
using System.Windows.Media;

namespace Diploma.Model
{
    internal interface ISettingsModel
    {
        string Caption { get; set; }
        int DTop { get; set; }

        int DLeft { get; set; }

        int FTop { get; set; }

        int FLeft { get; set; }

        int BTop { get; set; }

        int BLeft { get; set; }

        int TbTop { get; set; }

        int TbLeft { get; set; }
        FontFamily FntTitle { get; set; }
        double FntTitleSize { get; set; }
        FontFamily FntData { get; set; }
        double FntDataSize { get; set; }
        FontFamily FntText { get; set; }
        double FntTextSize { get; set; }
        FontFamily FntFIO { get; set; }
        double FntFIOSize { get; set; }
        int MaxGradesTable { get; set; }
        bool Modified { get; }
        void Reload();
        void Save();
    }
}
