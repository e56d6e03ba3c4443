/*
 * Holds a mutable pair of a text label and a numeric weight, set through either constructor or the
 * properties.
 */
namespace Charts
{
    public class Measurement
    {
        private string label;
        private double weight;

        public string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }

        public double Weight
        {
            get
            {
                return this.weight;
            }
            set
            {
                this.weight = value;
            }
        }

        /// <summary>
        /// Leaves label null and weight zero until the properties assign them.
        /// </summary>
        public Measurement()
        {
        }

        /// <summary>
        /// Stores both values exactly as given, without validation.
        /// </summary>
        public Measurement(string label, double weight)
        {
            this.label = label;
            this.weight = weight;
        }
    }
}
