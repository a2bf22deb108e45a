namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System.Drawing;

    using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

    public static class Helpers
    {
        /// <summary>   An extension method that gets the next color to use. </summary>
        /// <param name="currentColor"> The currentColor to act on. </param>
        /// <returns>   The next color to use. </returns>
        public static Color GetNextColorToUse(this Color currentColor)
        {
            if (currentColor == Color.Blue)
            {
                return Color.Chartreuse;
            }

            if (currentColor == Color.Chartreuse)
            {
                return Color.Orange;
            }

            if (currentColor == Color.Orange)
            {
                return Color.Silver;
            }

            if (currentColor == Color.Silver)
            {
                return Color.DeepPink;
            }

            return Color.Blue;
        }

        /// <summary>   An extension method that converts this object to a result status. </summary>
        /// <param name="statusIndicator">  The statusIndicator to act on. </param>
        /// <returns>   Statusindicator as a ResultStatus. </returns>
        public static ResultStatus ToResultStatus(this StatusIndicator statusIndicator)
        {
            switch (statusIndicator)
            {
                case StatusIndicator.Error:
                    return ResultStatus.Error;   
                case StatusIndicator.Clear:
                    return ResultStatus.Invisible;
                case StatusIndicator.Warning:
                    return ResultStatus.Warning;
                case StatusIndicator.Ok:
                    return ResultStatus.Ok;
            }

            return ResultStatus.Ok;
        }

        /// <summary>   An extension method that converts this object to a status color. </summary>
        /// <param name="statusIndicator">  The statusIndicator to act on. </param>
        /// <returns>   Statusindicator as a Color. </returns>
        public static Color ToStatusColor(this StatusIndicator statusIndicator)
        {
            switch (statusIndicator)
            {
                case StatusIndicator.Error:
                    return Constants.ColorError;

                case StatusIndicator.Warning:
                    return Constants.ColorWarning;

                case StatusIndicator.Ok:
                    return Constants.GarlaviaGreen;

                default:
                    return Constants.GarlaviaBlack;
            }
        }
    }
}
