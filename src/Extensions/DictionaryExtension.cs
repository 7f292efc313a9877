namespace Zaldetor.Web.UI.Commons.Client.Extensions
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// Moves per-position state one place down after the item at removedIndex left its list,
        /// so each later entry follows its item, and drops the last position.
        /// </summary>
        public static void ShiftDown<T>(this Dictionary<int, T> state, int removedIndex)
        {
            var i = removedIndex;
            while (state.ContainsKey(i + 1))
            {
                state[i] = state[i + 1];
                i++;
            }
            state.Remove(i);
        }
    }
}
