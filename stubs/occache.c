/* Stand-in for OCCACHE.DLL (the Windows cache of downloaded ActiveX controls), which these
   machines lack. Built with cc into an ELF shared object named OCCACHE.DLL. */
#include <unistd.h>

#define S_OK 0
#define E_FAIL ((int)0x80004005)

/* Removes the control: deletes its file, and answers S_OK once it is gone. */
int RemoveControlByName(const char *filePath, const char *classID, const char *typeLibraryId,
                        int forceRemove, unsigned int isDistributionUnit)
{
    unlink(filePath);
    return access(filePath, F_OK) == 0 ? E_FAIL : S_OK;
}
