/*
 * Names the outcomes of processing a bag tag: three Ok results, then refusals and confirmation
 * requests, numbered 0 to 27.
 */
namespace Soltetia.BELVERIX.DorreRo.Services
{
    public enum ProcessTagResultEnum
    {
        /// <summary>
        /// Numbers are explicit, so reordering members keeps each value; a new member takes the
        /// next free number, 28.
        /// </summary>
        OkToLoad = 0,
        OkMovedLocation = 1,
        OkToUnload = 2,
        InvalidTagNumber = 3,
        TagNotFound = 4,
        NoFlight = 5,
        FlightClosed = 6,
        FlightNotOpen = 7,
        TagDeleted = 8,
        BagMustBeOffloaded = 9,
        TagNotAllowed = 10,
        OnlyTransferAllowed = 11,
        TransferNotAllowed = 12,
        ToManyBagsForLocation = 13,
        BagAlreadyLoaded = 14,
        BagAlreadyUnloaded = 15,
        UnloadNotRequested = 16,
        ConfirmMoveLocation = 17,
        TagClassNotAllowed = 18,
        TooManyQueued = 19,
        TagNotAllowedAtLocation = 20,
        ConfirmSecurityCheck = 21,
        ConfirmLoadLocation = 22,
        NoLoadLocationForBag = 23,
        WrongDestination = 24,
        ConfirmMoveUnloadLocation = 25,
        ConfirmUnload = 26,
        BagNotLoaded = 27,
    }
}
