/*
 * Requires the integer key DbBaseSqlit uses for Save and Delete.
 */
namespace WelviDor.App.CoreBase
{
    public interface ISqlitModel
    {
        int Id { get; set; }
    }
}
