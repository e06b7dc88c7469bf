/*
 * Holds an area's name and rules text as read by B_Game_Area.
 */
namespace EvreTix.Model
{
    public class M_Game_Area
    {
        public string AreaName { get; set; }
        public string Rules { get; set; }
    }
}
