/*
 * Holds one EventModel for each event id in Logic.Defs.events, built when the data initializes.
 */
using System.Collections.Generic;
using Rambo.Services.ModelServices;

namespace Rambo.Models
{
  public class EventsModel: ModelsContainer<EventModel>
  {
    public EventsModel()
    {
      
    }
    
    protected override IEnumerable<string> ChildModelIdentifiers
    {
      get { return Logic.Defs.events.Keys; }
    }
  }
}
