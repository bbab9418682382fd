/*
 * Bindable channel description with an ID, input number, region set and type. Each of these raises
 * a change notification through the base class only when the assigned value differs from the
 * stored one.
 */
using BririTor.Common.PropertyChangedNotifier;

namespace BririTor.Common.ViewModel
{
    public class ChannelInfoModel : NotifyPropertyChangedObject
    {
        /// <summary>
        /// Assigning this plain auto-property raises no change notification, so bound views do not
        /// refresh from it.
        /// </summary>
        public string ChannelXML { get; set; }
        private int channelID;
        private int inputNumber;
        private int regionSet;
        /// <summary>
        /// This starts as an empty string rather than null, and assigning the same text again
        /// raises nothing.
        /// </summary>
        private string channelType = string.Empty;

        public string ChannelType
        {
            get { return channelType; }
            set
            {
                if (value != channelType)
                {
                    channelType = value;
                    OnPropertyChanged(() => ChannelType);
                }
            }
        }

        public int ChannelID
        {
            get { return channelID; }
            set
            {
                if (value != channelID)
                {
                    channelID = value;
                    OnPropertyChanged(() => ChannelID);
                }
            }
        }

        public int InputNumber
        {
            get { return inputNumber; }
            set
            {
                if (value != inputNumber)
                {
                    inputNumber = value;
                    OnPropertyChanged(() => InputNumber);
                }
            }
        }

        public int RegionSet
        {
            get { return regionSet; }
            set
            {
                if (value != regionSet)
                {
                    regionSet = value;
                    OnPropertyChanged(() => RegionSet);
                }
            }
        }
    }
}
