/*
 * Adds nothing to ChipDetailInfo. It only gives request code a separate type name.
 */
namespace WelviDor.Data.Model
{
    public class ChipDetailModel : ChipDetailInfo
    {
    }
}
