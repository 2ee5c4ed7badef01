/*
 * One string key-value pair, written key first by metadata-carrying messages.
 */
namespace RaldeNor.Model.Messages.Common
{
    public class MetadataEntry
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
