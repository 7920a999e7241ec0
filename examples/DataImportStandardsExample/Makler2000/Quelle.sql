-- A small Makler2000 source database: lookups, a person and a company, an enquiry with a criterion, an
-- estate with its processing, unit, criterion, link to the owner and a picture, an activity, a document.
CREATE TABLE SADRTYP (Nr int, InfoText nvarchar(100));
CREATE TABLE SADRBRANCHE (Nr int, InfoText nvarchar(100));
CREATE TABLE SADRFUNKTION (Nr int, InfoText nvarchar(100));
CREATE TABLE SADRGRUPPEN (Nr int, InfoText nvarchar(100));
CREATE TABLE SADRKZ (Nr int, InfoText nvarchar(100));
CREATE TABLE SADRQUELLE (Nr int, InfoText nvarchar(100));
CREATE TABLE SADRSTATUS (Nr int, InfoText nvarchar(100));
CREATE TABLE sAKTIV (Nr int, InfoText nvarchar(100));
CREATE TABLE SIMMOART (Nr int, InfoText nvarchar(100));
CREATE TABLE SKATEGORIEN (Nr int, Bezeichnung nvarchar(100));
CREATE TABLE SOBKRITS (Nr int, Kriterium nvarchar(100));
CREATE TABLE BENUTZER (BeNr int, Vorname nvarchar(100), Nachname nvarchar(100));
CREATE TABLE ADRESSEN (AdrNr int, DcGUID nvarchar(100), AdrFil int, adrformat int, anredek1 nvarchar(100), anredek2 nvarchar(100), Titel1 nvarchar(100), Titel2 nvarchar(100), Name1 nvarchar(100), Name2 nvarchar(100), Name3 nvarchar(100), Name4 nvarchar(100), Anredelang nvarchar(100), UserKey nvarchar(100), Strasse nvarchar(100), PLZ nvarchar(100), Ort nvarchar(100), Postfach nvarchar(100), PLZPostfach nvarchar(100), Land nvarchar(100), email nvarchar(100), http nvarchar(100), Bankkonto nvarchar(100), Bankinstitut nvarchar(100), dcChangeDate datetime, ErsterKontakt datetime, LetzterKontakt datetime, Geburtsdatum datetime, Notiz nvarchar(100), TKZ1 nvarchar(100), TKZ2 nvarchar(100), TKZ3 nvarchar(100), TKZ4 nvarchar(100), TKZ5 nvarchar(100), TZusatz1 nvarchar(100), TZusatz2 nvarchar(100), fax nvarchar(100), faxzus nvarchar(100), TelefonP nvarchar(100), TelefonPZus nvarchar(100), TelefonG nvarchar(100), TelefonGZus nvarchar(100), TelMobil nvarchar(100), TelMobilZus nvarchar(100), AdrTyp nvarchar(100), Branche nvarchar(100), Funktion nvarchar(100), Gruppe nvarchar(100), Kundenkennzeichen nvarchar(100), Status nvarchar(100), Quelle nvarchar(100), BeNr int, Sperre int);
CREATE TABLE ADRANSPRECH (AdrNr int, AdrFil int, Name nvarchar(100));
CREATE TABLE AdrAnforder (AdrNr int, DcGUID nvarchar(100), AdrFil int, immoart int, erwerbsart int, anforderungstext nvarchar(100), stichworte nvarchar(100), kategorien nvarchar(100), AnfGuid nvarchar(100), GPreisV int, GPreisB int, ePreisV int, ePreisB int, Gebietstext nvarchar(100), gebietsnr nvarchar(100), BeNr int, dcChangeDate datetime, dcCreateDate datetime);
CREATE TABLE Adranfkrit (AnfGuid nvarchar(100), KzKriterium int, EinheitV int, EinheitB int, DcChangeDate datetime);
CREATE TABLE OADRESSEN (ObAdrNr int, DcGUID nvarchar(100), ObFil int, Stichworte nvarchar(100), Strasse nvarchar(100), PLZ nvarchar(100), Ort nvarchar(100), GebietsText nvarchar(100), gebietsnr nvarchar(100), ObUserKey nvarchar(100), BeNr int, dcChangeDate datetime, dcCreateDate datetime);
CREATE TABLE OBEARB (ObAdrNr int, ObFil int, ObStatus int, PRKAUFSATZ nvarchar(100), ObBearb int, PreisBrutto int, NKBrutto int, qmPreisBrutto int, PRKAUFTEXT nvarchar(100), Kaution int, StellplBrutto int, Auftragsart int, Auftragvon datetime, Auftragbis datetime, TZusatz1 nvarchar(100), TAnzeige2 nvarchar(100));
CREATE TABLE OEinheiten (ObAdrNr int, ObFil int, Bezugsdatum datetime, Bezugstext nvarchar(100), Baujahr int, Beschreibung nvarchar(100), Stichworte nvarchar(100), TBauArtGrund nvarchar(100), Immoart int, Objektkategorie int, TAusstattung nvarchar(100), TZusatz1 nvarchar(100), TZusatz2 nvarchar(100), obuserkey nvarchar(100));
CREATE TABLE OKrit (ObAdrNr int, ObFil int, KzKriterium int, Gesamt int, infotext nvarchar(100));
CREATE TABLE VERBINDUNG (ObAdrNr int, ObFil int, adrnr1 int, adrnr2 int, dcchangedate datetime);
CREATE TABLE AKTIVITAETEN (DcGUID nvarchar(100), AdrNr int, AdrFil int, ObAdrNr int, ObFil int, aktionsnummer int, Datum datetime, dcChangeDate datetime, dcCreateDate datetime, Kosten int, AktText nvarchar(100), BeNr int);
CREATE TABLE DOKUMENTE (DcGUID nvarchar(100), AdrNr int, AdrFil int, ObAdrNr int, ObFil int, Beschreibung nvarchar(100), Datei nvarchar(100), RELPATH nvarchar(100), DcChangeDate datetime, dcCreateDate datetime);
CREATE TABLE OBILDER (ObAdrNr int, ObFil int, DateiName nvarchar(100), BildBeschreibung nvarchar(100), KZAnsicht int);
INSERT INTO SADRTYP VALUES (1, 'Kunde');
INSERT INTO SADRSTATUS VALUES (1, 'Aktiv');
INSERT INTO sAKTIV VALUES (7, 'Besichtigung');
INSERT INTO SIMMOART VALUES (1, 'Wohnen');
INSERT INTO SKATEGORIEN VALUES (2, '3-Zimmer');
INSERT INTO SOBKRITS VALUES (5, 'Wohnfläche');
INSERT INTO BENUTZER VALUES (1, 'Max', 'Muster');
INSERT INTO ADRESSEN (AdrNr, DcGUID, AdrFil, adrformat, anredek1, Titel1, Name1, Name2, Anredelang, Strasse, PLZ, Ort, Land, email, dcChangeDate, ErsterKontakt, LetzterKontakt, Geburtsdatum, Notiz, TelefonG, AdrTyp, Status, BeNr, Sperre)
  VALUES (101, 'A1000000000000000000000000000101', 0, 1, 'Herrn', 'Dr.', 'Schmid', 'Peter', 'Sehr geehrter Herr Dr. Schmid,', 'Bahnhofstr. 3', '80335', 'München', 'D', 'peter@schmid.example', '2026-02-02', '2019-04-01', '2026-02-02', '1970-05-20', 'Kunde seit 2019', '089/123456', '1', '1', 1, 1);
INSERT INTO ADRESSEN (AdrNr, DcGUID, AdrFil, adrformat, anredek1, anredek2, Name1, Name4, Strasse, PLZ, Ort, Land, dcChangeDate, BeNr, Sperre)
  VALUES (102, 'A1000000000000000000000000000102', 0, 2, 'Firma', 'Herrn', 'Alpen Immobilien', 'Karl Alpen', 'Am Markt 1', '83022', 'Rosenheim', 'D', '2026-02-02', 1, 1);
INSERT INTO AdrAnforder (AdrNr, DcGUID, AdrFil, immoart, erwerbsart, anforderungstext, stichworte, kategorien, AnfGuid, GPreisV, GPreisB, Gebietstext, gebietsnr, BeNr, dcChangeDate, dcCreateDate)
  VALUES (101, 'B1000000000000000000000000000101', 0, 1, 1, 'Sucht Altbau', 'ruhig', '2', 'ANF-1', 300000, 450000, 'Schwabing\Bogenhausen', '11\12', 1, '2026-02-03', '2026-02-03');
INSERT INTO Adranfkrit VALUES ('ANF-1', 5, 80, 120, '2026-02-03');
INSERT INTO OADRESSEN VALUES (201, 'C1000000000000000000000000000201', 0, 'Altbauwohnung', 'Leopoldstr. 10', '80802', 'München', 'Schwabing', '11', 'W-201', 1, '2026-02-04', '2026-01-10');
INSERT INTO OBEARB (ObAdrNr, ObFil, ObStatus, PRKAUFSATZ, ObBearb, PreisBrutto, qmPreisBrutto, PRKAUFTEXT, Auftragsart, Auftragvon) VALUES (201, 0, 3, '3,57 %', 1, 420000, 5250, 'Provision 3,57 %', 1, '2026-01-10');
INSERT INTO OEinheiten (ObAdrNr, ObFil, Baujahr, Beschreibung, Immoart, Objektkategorie, obuserkey) VALUES (201, 0, 1905, 'Altbau mit Stuck', 1, 2, 'W-201');
INSERT INTO OKrit VALUES (201, 0, 5, 95, '');
INSERT INTO VERBINDUNG VALUES (201, 0, 102, 101, '2026-01-10');
INSERT INTO AKTIVITAETEN VALUES ('D1000000000000000000000000000301', 101, 0, 201, 0, 7, '2026-03-05 14:00:00', '2026-03-05', '2026-03-05', 0, 'Besichtigung mit Herrn Schmid', 1);
INSERT INTO DOKUMENTE VALUES ('E1000000000000000000000000000401', 101, 0, 201, 0, 'Exposé', 'Expose.txt', 'W201', '2026-03-06', '2026-03-06');
INSERT INTO OBILDER VALUES (201, 0, 'fassade.jpg', 'Fassade', 1);
