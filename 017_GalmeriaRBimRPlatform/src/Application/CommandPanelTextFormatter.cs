/*
 * Two string extensions that wrap a command name onto several lines for a panel button. Both split
 * on spaces and treat words shorter than four characters as too short to stand alone.
 * FormatTextForPanel carries short words forward onto the next long word's line, while
 * FormatTextWithPreposition attaches them to the end of the previous line.
 */
using System;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Помощник форматирования имен кнопки, для отображения в интерфейсе панели команд.
    /// </summary>
    public static class CommandPanelTextFormatter
    {
        //Минимальный размер строки.
        private const int MinimalLineLength = 4;

        /// <summary>
        /// Отформатировать текст для отображения в интерфейсе панели команд.
        /// </summary>
        /// <param name="commandText">Исходный текст, требующий форматирования.</param>
        /// <returns>Отформатированный текст.</returns>
        public static string FormatTextForPanel(this string commandText)
        {
            // A null input throws NullReferenceException here, and repeated spaces produce empty
            // parts, which count as short words.
            var textParts = commandText.Split(' ');
            var formattedSringValue = string.Empty;
            var adittionString = string.Empty;

            foreach (var textPart in textParts)
            {
                if (textPart.Length < MinimalLineLength)
                {
                    adittionString += textPart + " ";
                }
                else
                {
                    // For example, "Add to room settings" gives "Add to room" and a newline, then
                    // "settings" and a newline, and the trim leaves two lines.
                    formattedSringValue += adittionString + textPart + Environment.NewLine;
                    adittionString = string.Empty;
                }
            }

            // Short words left after the last long word stay on the final line, so "Set up" comes
            // back unchanged.
            formattedSringValue += adittionString;
            formattedSringValue = formattedSringValue
                .TrimEnd(' ')
                .TrimEnd(Environment.NewLine.ToCharArray());
            return formattedSringValue;
        }

        /// <summary>
        /// Отформатировать текст с предлогами для отображения в интерфейсе панели команд.
        /// </summary>
        /// <param name="commandText">Исходный текст, требующий форматирования.</param>
        /// <returns>Отформатированный текст.</returns>
        public static string FormatTextWithPreposition(this string commandText)
        {
            var textParts = commandText.Split(' ');
            var formattedSringValue = string.Empty;
            var adittionString = string.Empty;

            foreach (var textPart in textParts)
            {
                if (textPart.Length >= MinimalLineLength)
                {
                    // With no pending short words, a newline separates two long words; otherwise
                    // the pending text, which already ends in a newline, does. For example,
                    // "Settings of room" gives "Settings of" and "room" on two lines.
                    formattedSringValue += (adittionString.Length == 0 && formattedSringValue.Length > 0
                        ? Environment.NewLine
                        : adittionString) + textPart;
                    adittionString = string.Empty;
                }
                else
                {
                    adittionString += " " + textPart + Environment.NewLine;
                }
            }

            formattedSringValue += adittionString;
            // Spaces are trimmed before newline characters, so a trailing separator of either kind
            // is removed.
            formattedSringValue = formattedSringValue
                .TrimEnd(' ')
                .TrimEnd(Environment.NewLine.ToCharArray());
            return formattedSringValue;
        }
    }
}
