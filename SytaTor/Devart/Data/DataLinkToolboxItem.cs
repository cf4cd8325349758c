/*
 * Toolbox item that creates DataLink components; the serialization constructor also targets
 * DataLink, then restores the saved item state through Deserialize.
 */
using System;
using System.Runtime.Serialization;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Devart.Data
{
  [Serializable]
  internal class DataLinkToolboxItem : ToolboxItem
  {
    public DataLinkToolboxItem()
      : base(typeof(DataLink))
    {
    }

    public DataLinkToolboxItem(SerializationInfo info, StreamingContext context) : base(typeof(DataLink))
    {
      Deserialize(info, context);
    }
  }  
}
