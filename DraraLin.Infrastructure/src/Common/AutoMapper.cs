namespace DraraLin.Infrastructure.Common
{
    public static class AutoMapper
    {
        /// <summary>
        /// Copies each readable property of source onto the same-named writable property of the
        /// target's runtime type, where the value fits that property's type.
        /// </summary>
        public static void Clone<TSource, TTarget>(TSource source, TTarget target)
        {
            var targetType = target.GetType();
            foreach (var sp in source.GetType().GetProperties())
            {
                var tp = targetType.GetProperty(sp.Name);
                if (!sp.CanRead || tp == null || !tp.CanWrite || !tp.PropertyType.IsAssignableFrom(sp.PropertyType))
                    continue;
                tp.SetValue(target, sp.GetValue(source, null), null);
            }
        }
    }
}
