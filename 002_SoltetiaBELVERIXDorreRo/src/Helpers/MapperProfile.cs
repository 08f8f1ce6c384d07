/*
 * Defines AutoMapper maps from flight, flight-summary, location and bag DTOs to the BELVERIX data
 * types, turning each source RowVersion into the numeric UpdateVersion through
 * Converters.RowVersionToLong and leaving unlisted members to AutoMapper's name matching.
 */
using System;
using AutoMapper;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Models;

namespace Soltetia.BELVERIX.DorreRo.Helpers
{
    public class MapperProfile : Profile
    {
        public MapperProfile()
        {
            // The flat BagCounts_ fields are gathered into one BELVERIXBagCounters, and the
            // pairing does not follow the names: LoadAllowed feeds NotLoaded, Unloaded feeds
            // Offloaded and RequestUnload feeds OffloadPending.
            CreateMap<FlightSummaryDto, BELVERIXFlightData>()
                .ForMember(dest => dest.BagCounts, opt => opt.MapFrom(s => new BELVERIXBagCounters
                {
                    Loaded = (int?)s.BagCounts_Loaded,
                    None = (int?)s.BagCounts_None,
                    NotLoaded = (int?)s.BagCounts_LoadAllowed,
                    Offloaded = (int?)s.BagCounts_Unloaded,
                    RushBags = (int?)s.BagCounts_RushBags,
                    OffloadPending = (int?)s.BagCounts_RequestUnload
                }))
                .ForMember(dest => dest.UpdateVersion, opt => opt.MapFrom(s => Converters.RowVersionToLong(s.RowVersion)));
            // This has the same destination as the summary map but no bag counter rule, so
            // BagCounts is left to name matching.
            CreateMap<FlightDto, BELVERIXFlightData>()
                .ForMember(dest => dest.UpdateVersion, opt => opt.MapFrom(s => Converters.RowVersionToLong(s.RowVersion)));
            // The enums are cast by number, so a source value with no named DataLayer member still
            // passes through as an unnamed enum value instead of failing.
            CreateMap<LocationDto, BELVERIXLocationData>()
                .ForMember(dest => dest.BaggageType, opt => opt.MapFrom(s => (DataLayer.BaggageTypeEnum)s.BaggageType))
                .ForMember(dest => dest.LocationType, opt => opt.MapFrom(s => (DataLayer.LocationTypeEnum)s.LocationType))
                .ForMember(dest => dest.UpdateVersion, opt => opt.MapFrom(s => Converters.RowVersionToLong(s.RowVersion)));
            // The passenger name, class, destination and sequence number are flattened from the
            // nested Pax object; Location becomes its string form, and Exceptions becomes one
            // comma-separated string, so entries A and B give "A,B".
            CreateMap<BagWithDetailsDto, BELVERIXBagData>()
                .ForMember(dest => dest.PaxName, opt => opt.MapFrom(s => s.Pax.Name))
                .ForMember(dest => dest.Location, opt => opt.MapFrom(s => s.Location.ToString()))
                .ForMember(dest => dest.ExceptionData, opt => opt.MapFrom(s => String.Join(",", s.Exceptions)))
                .ForMember(dest => dest.State, opt => opt.MapFrom(s => (DataLayer.BagStateEnum)s.State))
                .ForMember(dest => dest.UpdateVersion, opt => opt.MapFrom(s => Converters.RowVersionToLong(s.RowVersion)))
                .ForMember(dest => dest.LastOnward, opt => opt.MapFrom(s => s.Onward))
                .ForMember(dest => dest.BaggageClass, opt => opt.MapFrom(s => s.Pax.BaggageClass))
                .ForMember(dest => dest.BaggageSource, opt => opt.MapFrom(s => (DataLayer.BaggageSourceEnum?)s.BaggageSource))
                .ForMember(dest => dest.Destination, opt => opt.MapFrom(s => s.Pax.Destination))
                .ForMember(dest => dest.SeqNr, opt => opt.MapFrom(s => s.Pax.SeqNr))
                .ForMember(dest => dest.WeightKg, opt => opt.MapFrom(s => s.WeightKg))
                .ForMember(dest => dest.SubType, opt => opt.MapFrom(s => s.SubType));
                
        }
    }
}
