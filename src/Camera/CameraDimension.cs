/*
 * Immutable width and height pair compared by value, so two instances with the same sizes are
 * interchangeable.
 */
using NeverTranslateNS;

namespace CamtasiaRecorder.Camera
{
    public class CameraDimension
    {
        public CameraDimension(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        public override string ToString()
        {
            return string.Format(NeverTranslateClass.NeverTranslate("{0} x {1}"), Width, Height);
        }

        public override bool Equals(object obj)
        {
            var cameraDimension = obj as CameraDimension;
            // True only for another CameraDimension with equal Width and Height; null or any other
            // type gives false.
            return cameraDimension != null && cameraDimension.Width == Width && cameraDimension.Height == Height;
        }

        public override int GetHashCode()
        {
            // Hashing the tuple keeps equal dimensions on equal hashes, matching Equals for
            // dictionaries and sets.
            return (Width, Height).GetHashCode();
        }
    }
}
