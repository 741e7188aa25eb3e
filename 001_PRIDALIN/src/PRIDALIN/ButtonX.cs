namespace PRIDALIN
{
    /// <summary>
    /// Screen anchors of a button. ButtonReposition shifts X by 5 * anchor * (ideal - actual aspect
    /// ratio): on a screen wider than the ideal, Right (-1) moves right and Left (1) moves left,
    /// following the screen edges of a camera with orthographic size 5; Center stays.
    /// </summary>
    public class ButtonX
    {
        public enum HorizontalAnchor { Right = -1, Center = 0, Left = 1 }
        public enum VerticalAnchor { Bottom = -1, Center = 0, Top = 1 }
    }
}
