// Stands in for the Janus WinForms suite (calendar combo; imported but no type used), built on System.Windows.Forms.
namespace Janus.Windows.CalendarCombo
{
    public class CalendarCombo : System.Windows.Forms.DateTimePicker { }
}
